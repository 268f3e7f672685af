/*
 * Hides five help panels when the scene starts and gives each panel a button handler that hides it
 * again. RaceButton first calls FirstTimeShowObjectiveHelp, which has an empty body, so in effect
 * it only hides the race help.
 */
using UnityEngine;
using System;

[Serializable]
public class HelpController : MonoBehaviour {
	
	public GameObject RaceHelp;
	public GameObject ExcavatorModeSwitchHelp;
	public GameObject ExGearBoxHelp;
	public GameObject TruckGearBoxHelp;
	public GameObject AboutDirtHelp;
	public GamePlayController gPController;
	
	public void Start () {
		RaceHelp.SetActive(false);
		ExcavatorModeSwitchHelp.SetActive(false);
		ExGearBoxHelp.SetActive(false);
		TruckGearBoxHelp.SetActive(false);
		AboutDirtHelp.SetActive(false);
	}
	
	public void FirstTimeShowObjectiveHelp(){
		
	}
	
	public void RaceButton(){
		FirstTimeShowObjectiveHelp();
		RaceHelp.SetActive(false);
	}
	
	public void ExcavatorModeSwitchButton(){
		ExcavatorModeSwitchHelp.SetActive(false);
	}
	
	public void ExGearBoxButton(){
		ExGearBoxHelp.SetActive(false);
	}
	
	public void TruckGearBoxButton(){
		TruckGearBoxHelp.SetActive(false);
	}
	
	public void AboutDirtButton(){
		AboutDirtHelp.SetActive(false);
	}	
}
