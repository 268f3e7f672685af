/*
 * Shows a parking bar while a Player-tagged collider stays in this trigger, and completes the
 * level when the bar fills. The bar grows by 0.01 every 0.04 s, so it fills after about 100 ticks,
 * roughly 4 seconds. Leaving the trigger resets the bar to zero. When the bar is full, the script
 * switches to the destination camera and shows the congratulation text. It then calls the
 * controller's ShowGameComplete after 10 s, or at once if Skip is used.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Destination : MonoBehaviour
{
	
	public GameObject stopImageObj;
	
	public GameObject parking;
	public TruckGamePlay gController;
	public bool isVehicleStop;
	/// <summary>
	/// Width of the stop bar, from 0 to 1. It is 0 at Start, so the bar starts collapsed.
	/// </summary>
	float parkingScale;
	public GameObject DestinationCamera;
	public GameObject DestinationMale;
	public GameObject MainCamera;
	public GameObject RCCCanvas;
	public GameObject skip;
	public GameObject DriveControlls;
	public GameObject HelpMenu;
	public GameObject tractorTralliMan;

	public virtual void  Start (){
		
		parking.SetActive (false);
		
		if (stopImageObj)
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1f, 1.0f);
		
		DestinationCamera.SetActive (false);
		DestinationMale.SetActive (false);
		skip.SetActive (false);
	}
	public virtual void  StartGame (){
		
	}
	
	public virtual void  OnTriggerEnter ( Collider other  ){
		Debug.Log ("name " + other.name);
		if (other.CompareTag ("Player")) {
			
			
			// Restarts the fill from zero on every entry, so an earlier partial stop gives no
			// credit.
			parkingScale = 0;
			
			isVehicleStop = true;
			InvokeRepeating ("WaitForStop", 0.04f, 0.04f);
		}
		
	}
	
	
	public virtual void  WaitForStop (){
		
		parkingScale += 0.01f;
		
		// Reaching 1.0 ends the repeating fill and hands control to the completion sequence below.
		if (parkingScale >= 1.0f) {
			parkingScale = 0;
			parking.SetActive (false);
			isVehicleStop = false;
			CancelInvoke ("WaitForStop");
			
			MainCamera.SetActive (false);
			RCCCanvas.SetActive (false);
			skip.SetActive (true);
			
			DestinationCamera.SetActive (true);
			
			DestinationMale.SetActive (true);
			Debug.Log (DestinationCamera.transform.GetChild (0).name + "child name");
			
			GameObject.FindGameObjectWithTag ("MapPlayer").SetActive (false);
			transform.GetChild (0).gameObject.SetActive (false);
			
			gController.ObjectiveText.text = "Congratulations . . . Level Upgraded ";
			HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
			
			Invoke ("ReachDestination", 10.0f);
			
		}
		// After completion isVehicleStop is false, so the bar is not shown again.
		if (isVehicleStop) {
			parking.SetActive (true);
			stopImageObj.transform.localScale = new Vector3 (parkingScale, 1f, 1.0f);
		}
		
	}
	
	public virtual void  OnTriggerExit ( Collider other  ){
		
		if (other.CompareTag ("Player")) {
			parking.SetActive (false);
			isVehicleStop = false;
			// Resetting here means a vehicle that rolls out before the bar fills must start the
			// full stop again.
			parkingScale = 0;
			CancelInvoke ("WaitForStop");
		}
		
		
		
	}
	
	
	
	
	public virtual void  ReachDestination (){
		skip.SetActive (false);
		gController.ShowGameComplete ();
		
		
	}
	
	
	public virtual void  Skip (){
		
		Debug.Log ("morgan ...................   u gonna kill me :P");
		// Cancelling the pending call makes ShowGameComplete run once, not again after 10 s.
		CancelInvoke ("ReachDestination");
		ReachDestination ();
	}

}
