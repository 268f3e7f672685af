/*
 * Lets callers deactivate the object this component sits on through hide.
 */
using UnityEngine;
using System;

[Serializable]
public class BlackOutControll : MonoBehaviour {
	
	public void hide(){
		this.gameObject.SetActive(false);
	}
}
