// Stand-in for Unity: the components and assets the scripts get from their objects (rendering, physics,
// animation, audio, text), with the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// SetColor keeps its values apart from color, so SetColor("_Color", …) leaves color
		/// unchanged; in Unity both name the same property.
		/// </summary>
		public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
	}

	public class Renderer : Component
	{
		Material shown;
		public Material material { get => shown ?? (shown = new Material()); set => shown = value; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float rpm;
		public float suspensionDistance;
	}

	public class Collision
	{
		public Collision(GameObject gameObject) => this.gameObject = gameObject;
		public GameObject gameObject { get; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	// One clip plays at a time, for its length of scaled game time.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		double playingUntil;

		public AnimationClip clip { get; set; }
		public bool isPlaying => playing != null && EngineLoop.time < playingUntil;

		public void AddClip(AnimationClip added, string newName)
		{
			clips[newName] = added;
			if (clip == null) clip = added;
		}

		public bool Play(string animation)
		{
			if (!clips.TryGetValue(animation, out var played))
			{
				Debug.Log("Animation " + animation + " not found on " + name);
				return false;
			}
			playing = animation;
			playingUntil = EngineLoop.time + played.length;
			return true;
		}

		public bool IsPlaying(string animation) => isPlaying && playing == animation;
		public void Stop() => playing = null;

		public void Stop(string animation)
		{
			if (playing == animation) playing = null;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		/// <summary>
		/// The bool is only stored and no states or transitions follow from it, unlike Unity's
		/// Animator.
		/// </summary>
		public void SetBool(string name, bool value) => bools[name] = value;
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		public float volume = 1;
		// No sound device here: playing and stopping have nothing to drive.
		public void Play() { }
		public void Stop() { }
	}

	public class ParticleSystem : Component { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class Sprite : Object { }

	public class HideInInspectorAttribute : Attribute { }

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Only logs a line, whereas Unity draws the cube in the Scene view.
		/// </summary>
		public static void DrawWireCube(Vector3 center, Vector3 size) =>
			Debug.Log("Gizmos: wire cube at " + center + " of size " + size + " in " + color);
	}
}
