/*
 * Keeps a fuel amount that falls once per second while consumption runs, by 0.01 in normal use or
 * 0.05 in heavy use, and shows it rounded to a whole number. Once the amount reaches zero, each
 * tick calls OutOfFuel on the GamePlayController until consumption is stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class FuelConsumption : MonoBehaviour {
	public GamePlayController gController;
	public Text FuelText;
	
	public float Fuel = 0F;
	
	public void Start () {
		FuelText.text = Fuel.ToString("0");
	}
	
	public void StartComsumption(){
		InvokeRepeating("FuelComsumption",0F, 1F);
	}
	
	public void StopComsumption(){
		CancelInvoke("FuelComsumption");
	}
	
	public void FuelComsumption() {
		if(Fuel > 0)
			Fuel -= 0.01F;
		else{
			Fuel = 0F;
			gController.OutOfFuel();
		}
		
		FuelText.text = Fuel.ToString("0");
	}
	
	public void StartHeavyComsumption(){
		InvokeRepeating("HeavyFuelComsumption",0F, 1F);
		Debug.Log("HeavyConsumption "+ gameObject.name);
	}
	
	public void StopHeavyComsumption(){
		CancelInvoke("HeavyFuelComsumption");
	}
	
	/// <summary>
	/// At 0.05 per second, 10 fuel lasts about 200 seconds, five times faster than normal use.
	/// </summary>
	public void HeavyFuelComsumption() {
		if(Fuel > 0)
			Fuel -= 0.05F;
		else{
			Fuel = 0F;
			gController.OutOfFuel();
		}
		
		FuelText.text = Fuel.ToString("0");
	}
	
	public void FixedUpdate() {
	}
	
	public void GetNeedleAngle(){
	}
	
	public void GetFuelPercentage(){
	}
}
