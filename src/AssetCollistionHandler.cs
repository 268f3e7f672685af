/*
 * Counts this object as lost on its first contact with a terrain-tagged collider: one ResetTarget
 * call on the gameplay controller, then the handler removes itself.
 */
using UnityEngine;

[System.Serializable]
public class AssetCollistionHandler : MonoBehaviour {
	public TruckGamePlay tGamePlay;
	public bool flag = false;
	public virtual void  OnCollisionEnter ( Collision collision  ){
		if(collision.gameObject.CompareTag("terrain") && flag==false)
		{
			// Together with removing the component below, this stops a bouncing object from being
			// counted more than once.
			flag=true;
			if(tGamePlay)
				tGamePlay.ResetTarget();
			Destroy (GetComponent(typeof(AssetCollistionHandler)));
		}
	}
}
