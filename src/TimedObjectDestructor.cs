using System;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

#pragma warning disable 618, 1591

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut;

    public bool detachChildren;

    public TimedObjectDestructor()
    {
        timeOut = 1f;
    }

    public virtual void Awake()
    {
        Invoke("DestroyNow", timeOut);
    }

    public virtual void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }
        Object.DestroyObject(gameObject);
    }
}
