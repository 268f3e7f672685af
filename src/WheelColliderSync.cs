/*
 * Makes a visual tyre follow a WheelCollider's spin and position every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelColliderSync : MonoBehaviour
{
    private WheelCollider TyreWheelCollider;

    public GameObject TyreWheelColliderGameObject;

    public virtual void Start()
    {
        TyreWheelCollider = (WheelCollider)TyreWheelColliderGameObject.GetComponent(typeof(WheelCollider));
    }

    public virtual void Update()
    {
        // rpm / 60 * 360 gives degrees per second: 60 rpm turns 360° per second, or 6° in a 1/60 s
        // frame.
        transform.Rotate(TyreWheelCollider.rpm / 60 * 360 * Time.deltaTime, 0f, 0f);
        transform.position = TyreWheelColliderGameObject.transform.position - TyreWheelColliderGameObject.transform.up * TyreWheelCollider.suspensionDistance;
    }
}
