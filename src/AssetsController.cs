/*
 * Runs a timed loading stop for hay: after a TractorTralli collider enters the trigger, a
 * repeating tick grows the bar by 0.01 every 0.05 seconds, and exiting cancels the tick and resets
 * the bar. When the bar reaches 1, the tractor and trailer are snapped to their set poses and this
 * zone deactivates itself. The blackout then shows, and after 0.1 seconds the hay truck and the
 * city sell place appear.
 */
using UnityEngine;
using System;

[Serializable]
public class AssetsController : MonoBehaviour {
	
	public GameObject stopImageObj;
	public GameObject parking;
	public bool isVehicleStop;
	public float parkingScale = 0F;
	
	public GamePlayController gController;
	public Transform TTralliPos;
	public Transform TralliPos;
	
	public void Start () {
		parking.SetActive(false);
		stopImageObj.transform.localScale = new Vector3(parkingScale, 1, 1);
	}
	
	
	public void OnTriggerEnter(Collider other) {
		if (other.CompareTag("TractorTralli")) {
			parkingScale=0;
			isVehicleStop=true;
			InvokeRepeating ("WaitForStop", 0.05f, 0.05f);
		}
	}
	
	public void WaitForStop() {
		parkingScale+=0.01f;
		if (parkingScale >= 1) {
			parkingScale=0F;
			parking.SetActive(false);
			isVehicleStop=false;
			CancelInvoke("WaitForStop");
			
			gController.TractorTralli.transform.position = TTralliPos.transform.position;
			gController.TractorTralli.transform.rotation = TTralliPos.transform.rotation;
			
			gController.Tralli.transform.position = TralliPos.transform.position;
			gController.Tralli.transform.rotation = TralliPos.transform.rotation;
			
			this.gameObject.SetActive(false);
			gController.BlackOut.SetActive(true);
			Invoke("AssetsLoadAnimation",0.1f);
			
			// The objective text changes only on levels that flag asset transport.
			if(gController.SelectedLevelInfo.assetsTransport )
				gController.ObjectiveText.text= "Sell Your Hay Stock to the City Market";
		}
		
		// Draws the bar at its current fill; on the finishing tick this is skipped because
		// isVehicleStop was just cleared.
		if(isVehicleStop){
			parking.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale, 1, 1);
		}
	}
	
	public void AssetsLoadAnimation() {
		gController.truckAssets.SetActive(true);
		gController.SellCityPlace.SetActive(true);
	}
	
	public void OnTriggerExit(Collider other) {
		if (other.CompareTag("TractorTralli")) {
			parking.SetActive(false);
			isVehicleStop=false;
			parkingScale=0F;
			CancelInvoke("WaitForStop");
		}
	}
}
