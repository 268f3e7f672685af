// Stand-in for Unity: Object, GameObject, Component, Behaviour and MonoBehaviour, written from the
// scripts' calls. Scripts get their messages through EngineLoop, which a host drives frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		// The removal happens at the end of the current frame, as in the engine.
		public static void Destroy(Object obj)
		{
			if (obj) EngineLoop.pendingDestroys.Add(obj);
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		internal virtual void DestroyNow() => destroyed = true;

		public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			EngineLoop.objects.Add(this);
		}

		public bool CompareTag(string value) => tag == value;
		/// <summary>
		/// Only flips the flag: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;

		/// <summary>
		/// Awake waits here for the next frame's StartScripts, while Unity calls Awake inside
		/// AddComponent on an active object.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) EngineLoop.scripts.Add(script);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage(string methodName) => EngineLoop.Send(this, methodName, null, false, true);
		public void SendMessage(string methodName, object value) => EngineLoop.Send(this, methodName, value, true, true);

		public static GameObject Find(string name) =>
			EngineLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

		public static GameObject FindGameObjectWithTag(string tag) =>
			EngineLoop.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

		internal override void DestroyNow()
		{
			if (destroyed) return;
			base.DestroyNow();
			foreach (var child in transform.children.ToList())
				child.gameObject.DestroyNow();
			foreach (var component in components.ToList())
				component.DestroyNow();
			transform.parent = null;
			EngineLoop.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public bool CompareTag(string tag) => gameObject.CompareTag(tag);
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal override void DestroyNow()
		{
			base.DestroyNow();
			gameObject.components.Remove(this);
			if (this is MonoBehaviour script) EngineLoop.Forget(script);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Invokes count scaled game time, go on while the object is inactive and end with the script.
		public void Invoke(string methodName, float time) => EngineLoop.AddInvoke(this, methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.script == this);
		public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.script == this && i.method == methodName);
	}
}
