/*
 * Shows and hides a help dialog with its show and hide animation clips, and swaps the help and
 * close buttons once each clip has run its length. isHelpShow records which state the dialog was
 * last sent to, and HelpClick toggles between the two.
 */
using UnityEngine;
using System;

[Serializable]
public class GPHelpController : MonoBehaviour {
	
	public bool isHelpShow;
	public GameObject HelpMenu;
	public GameObject HelpBtn;
	public GameObject CloseBtn;
	
	// Use this for initialization
	public void Start () {
		// The help opens on start and hides itself after 6 seconds, unless help is clicked first.
		HelpMenuShow();
		Invoke("HelpMenuHideFirstTime",6F);
		HelpMenuappear();
	}
	
	public void HelpClick(){
		// Clicks are ignored while a clip plays; otherwise the pending first-time hide is
		// cancelled before toggling.
		if(!HelpMenu.GetComponent<Animation>().isPlaying){
			CancelInvoke("HelpMenuHideFirstTime");
			if(isHelpShow){
				isHelpShow = false;
				HelpMenu.GetComponent<Animation>().Play("DialogAnimHide");	
				// Waits for the length of the Animation's default clip before swapping the
				// buttons.
				Invoke ("HelpMenuHide",HelpMenu.GetComponent<Animation>().clip.length);
			}
			else{
				HelpMenuShow();	
			}
		}
	}
	
	public void HelpMenuShow(){
		isHelpShow = true;
		HelpMenu.SetActive(true);
		HelpMenu.GetComponent<Animation>().Play("DialogAnimShow");
		Invoke ("HelpMenuappear",HelpMenu.GetComponent<Animation>().clip.length);
	}
	
	public void HelpMenuappear(){
		HelpBtn.SetActive(false);
		CloseBtn.SetActive(true);
	}
	
	public void HelpMenuHide(){
		HelpMenu.SetActive(true);
		HelpBtn.SetActive(true);
		CloseBtn.SetActive(false);
	}
	
	public void HelpMenuHideFirstTime(){
		isHelpShow = false;
		HelpMenu.GetComponent<Animation>().Play("DialogAnimHide");	
		Invoke ("HelpMenuHide",HelpMenu.GetComponent<Animation>().clip.length);
	}
}
