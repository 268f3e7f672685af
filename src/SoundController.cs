/*
 * Builds a button AudioSource at Start, only when a clip is assigned, for other menus to play.
 */
using UnityEngine;
[System.SerializableAttribute()]
public class SoundController : MonoBehaviour
{
    [HideInInspector]
    public AudioSource ButtonAudioSource;
    public AudioClip ButtonAudioClip;
    public virtual void Start()
    {
        if (ButtonAudioClip)
            ButtonAudioSource = GameConstants.CreateAudioSource(ButtonAudioClip, gameObject);
    }
}
