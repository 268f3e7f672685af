/*
 * Holds static level and excavator values shared across the game, plus an audio helper.
 */
using UnityEngine;
using System;

[Serializable]
public class GameConstants  {
	
	[NonSerialized]
	public static int ExcavatorNo;
	
	
	[NonSerialized]
	public static float LevelTime;
	
	[NonSerialized]
	public static int LevelNo;
	
	[NonSerialized]
	public static int LevelLockFrom = 1;
	
	public virtual void ResetAll() {
		PlayerPrefs.SetInt("FirstTime",0);
	}
	
	/// <summary>
	/// Adds a new AudioSource on every call, set not to autoplay or loop, for the caller to play.
	/// </summary>
	public static AudioSource CreateAudioSource( AudioClip clip, GameObject gameObject) {
		var sound = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		sound.clip = clip;
		sound.playOnAwake = false;
		sound.loop = false;
		sound.rolloffMode = AudioRolloffMode.Linear;
		sound.Stop();
		return sound;
	}
}
