/*
 * Toggles a map panel through an Animator bool named showMap and, after a fixed half-second delay,
 * swaps the map and close buttons to match. The map starts shown, and isMapShow tracks the last
 * requested state so MapClick can flip it.
 */
using UnityEngine;
using System;

[Serializable]
public class GPMapController : MonoBehaviour {
	
	public bool isMapShow;
	public GameObject MapMenu;
	public GameObject MapBtn;
	public GameObject CloseBtn;
	
	public Animator animator;

	public void Start () {
		MapMenuShow();
	}
	
	public void MapClick(){
		if(isMapShow){
			isMapShow = false;
			animator.SetBool ("showMap",false);
			Invoke ("MapMenuHide",0.5F);
		}
		else{
			MapMenuShow();	
		}
	}
	
	public void MapMenuShow(){
		isMapShow = true;
		MapMenu.SetActive(true);
		animator.SetBool ("showMap",true);
		
		Invoke ("MapMenuappear",0.5F);
	}
	
	public void MapMenuappear(){
		MapBtn.SetActive(false);
		CloseBtn.SetActive(true);
	}
	
	public void MapMenuHide(){
		MapMenu.SetActive(true);
		MapBtn.SetActive(true);
		CloseBtn.SetActive(false);
	}
	
	public void MapMenuHideFirstTime(){
		isMapShow = false;
		animator.SetBool ("showMap",false);
		Invoke ("MapMenuHide",0.5F);
	}
}
