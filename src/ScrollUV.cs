/*
 * Scrolls this renderer's main texture offset with elapsed time, moving scrollSpeed_X and
 * scrollSpeed_Y texture units per second.
 */
using System;
using UnityEngine;


[System.Serializable]
public class ScrollUV : MonoBehaviour
{
	public float scrollSpeed_X = 0.5f;
	public float scrollSpeed_Y = 0.5f;
	
	void Update()
	{
		float v = Time.time * scrollSpeed_X;
		float w = Time.time * scrollSpeed_Y;

		GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (v, w);
	}


}
