/*
 * Puts this object back at initialPosition's position and rotation whenever it enters a trigger
 * tagged "Boundry".
 */
using UnityEngine;
[System.SerializableAttribute()]
public class SellWheatMan : MonoBehaviour
{
    public Transform initialPosition;
    public virtual void OnTriggerEnter(Collider other)
    {
        Debug.Log("other " + other.name);
        if (other.CompareTag("Boundry"))
        {
            Debug.Log("Boundry  " + other.name);
            gameObject.transform.position = initialPosition.position;
            gameObject.transform.rotation = initialPosition.rotation;
        }
    }
}
