/*
 * Runs a timed stop zone for the tractor and trailer: when a collider tagged TractorTralli enters
 * the trigger, a repeating tick fills a bar, and leaving the trigger cancels the tick and resets
 * the bar. When the bar fills, both vehicles are snapped to set poses and this zone turns itself
 * off. The blackout is then shown, and 0.1 seconds later the animal truck and the city sell place
 * are enabled. It works on the vehicles, UI and level data held by the GamePlayController.
 */
using UnityEngine;
using System;

[Serializable]
public class AnimalsController : MonoBehaviour {
	
	public GameObject stopImageObj;
	public GameObject parking;
	public bool isVehicleStop;
	public float parkingScale = 0F;
	
	public GamePlayController gController;
	public Transform TTralliPos;
	public Transform TralliPos;
	
	public void Start () {
		parking.SetActive(false);
		if(stopImageObj)
			stopImageObj.transform.localScale = new Vector3(parkingScale, 1, 1);
	}
	
	
	public void Update () {
	
	}
	
	public void OnTriggerEnter(Collider other) {
		Debug.Log("name " +other.name);
		if (other.CompareTag("TractorTralli")) {
			parkingScale=0;
			isVehicleStop=true;
			// Ticks every 0.05 seconds, adding 0.01 each time, so the bar fills in about 100
			// ticks, roughly 5 seconds.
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
			Invoke("ANimalLoadAnimation",0.1f);
			if(gController.SelectedLevelInfo.animalsTransport )
				gController.ObjectiveText.text= "Sell Your Animals to the City Market";
		}
		
		// Skipped on the finishing tick, because isVehicleStop was just cleared.
		if(isVehicleStop){
			parking.SetActive(true);
			stopImageObj.transform.localScale = new Vector3(parkingScale, 1, 1);
		}
	}
	
	public void ANimalLoadAnimation() {
		gController.truckAnimals.SetActive(true);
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
