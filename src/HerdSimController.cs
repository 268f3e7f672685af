/*
 * Holds herd settings and, in the editor, draws a blue wire box centred on the object, twice
 * _roamingArea in size.
 */
using System;
using UnityEngine;


[System.Serializable]
public class HerdSimController : MonoBehaviour
{
	public Vector3 _roamingArea;
	public ParticleSystem _runPS;
	public ParticleSystem _deadPS;
	

	public virtual void  OnDrawGizmos (){
		Gizmos.color 				= 	Color.blue;
		Gizmos.DrawWireCube(transform.position, _roamingArea * 2f); 
	}

}
