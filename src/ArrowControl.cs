/*
 * Drives a steering value for an on-screen arrow and sends it to InputController through
 * SetHorizontalInput. While the arrow is pressed, the value ramps toward DestinValue; after
 * release it eases back to zero. The paired arrow is kept in step through DisableAll and
 * SyncValue, so only one arrow drives at a time.
 */
using UnityEngine;
using System;

[Serializable]
public class ArrowControl : MonoBehaviour {
	
	public GameObject InputController;
	public float value;
	public float DestinValue;
	public bool Pressed = false;
	public bool RecentReleased = false;
	public GameObject TheOtherArrow;
	// Use this for initialization
	public void Start () {
	
	}
	
	
	public void DisableAll(){
		Pressed = false;
		RecentReleased = false;
	}
	
	public void ButtonPressed(){
		this.Pressed = true;
		RecentReleased = false;
		TheOtherArrow.SendMessage("DisableAll");
	}
	
	public void SyncValue(float  v){
		this.value= v;
	}
	
	
	public void ButtonReleased(){
		RecentReleased = true;
		this.Pressed = false;
	}
	
	public void FixedUpdate () {
		if(Pressed== true){
			
			if(DestinValue < 0 ){
				value -= Time.deltaTime;
				if(value <= DestinValue)
					value = DestinValue;	
			}
			
			if(DestinValue > 0 ){
				value += Time.deltaTime;
				if(value >= DestinValue)
					value = DestinValue;	
			}
			
			InputController.SendMessage("SetHorizontalInput",value);
			
		}else if (RecentReleased == true){
			
			// Rounding to two decimals lets the value snap to 0 once it is within 0.05 of zero:
			// 0.04 stops, while 0.06 keeps falling.
			float newVal = Mathf.Round(value * 100) / 100;
			
			if(newVal > 0.05f || newVal < -0.05f){
				if(newVal > 0.05f)
					value -= Time.deltaTime;
				if(newVal < -0.05f)
					value += Time.deltaTime;
			}else{
				value = 0;
				RecentReleased= false;
			}
			
			TheOtherArrow.SendMessage("SyncValue",value);
			InputController.SendMessage("SetHorizontalInput",value);
		}
	}
}
