/*
 * A collision from any object tagged Player, playerCollider, MapPlayer or playerwheel calls the
 * controller's GameOver half a second later.
 */
using UnityEngine;

[System.Serializable]
public class waterCollision : MonoBehaviour {
	public TruckGamePlay tGamePlay;
	
	public virtual void  OnCollisionEnter ( Collision collision  ){
		Debug.Log ("water collision " + collision.gameObject.name);
		if (collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("playerCollider") || collision.gameObject.CompareTag("MapPlayer") || collision.gameObject.CompareTag("playerwheel"))
		{
			// Each qualifying collision schedules its own delayed call.
			Invoke("WaterGameOver",0.5f);
		}
	}
	
	public virtual void  WaterGameOver (){
		
		tGamePlay.GameOver();
	}
}
