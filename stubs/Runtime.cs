// Stand-in for Unity: Time, Debug, PlayerPrefs and Application, and EngineLoop, the frame loop that a
// host drives in place of the engine's player: scenes, Awake and Start, updates, invokes, destroys.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)EngineLoop.time;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Application
	{
		public static void LoadLevel(string name) => EngineLoop.pendingScene = name;

		public static void Quit()
		{
			Debug.Log("Application: quit");
			EngineLoop.QuitRequested = true;
		}

		public static void OpenURL(string url) => Debug.Log("Application: open " + url);
	}

	public static class EngineLoop
	{
		internal class PendingInvoke
		{
			public MonoBehaviour script;
			public string method;
			public double due;
			public float repeatRate;
		}

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<MonoBehaviour> awake = new HashSet<MonoBehaviour>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static string pendingScene;
		internal static double time;

		public static string Scene { get; private set; }
		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects.ToList();
		public static IEnumerable<KeyValuePair<string, object>> Prefs => PlayerPrefs.values.ToList();

		public static void Register(string scene, Action build) => scenes[scene] = build;

		// Back to a clean engine: no objects, no saved prefs, time at 0 and scale 1.
		public static void Reset()
		{
			foreach (var o in objects.ToList()) o.DestroyNow();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingScene = null;
			PlayerPrefs.values.Clear();
			time = 0;
			Time.timeScale = 1;
			Scene = null;
			QuitRequested = false;
		}

		public static void LoadScene(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
			{
				Debug.Log("Scene " + name + " is not there");
				return;
			}
			foreach (var o in objects.ToList()) o.DestroyNow();
			invokes.Clear();
			Scene = name;
			build();
		}

		// One frame of the given real seconds: game time runs by them times Time.timeScale.
		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			StartScripts();
			foreach (var s in Running()) Call(s, "FixedUpdate");
			foreach (var s in Running()) Call(s, "Update");
			RunInvokes();
			foreach (var o in pendingDestroys.ToList()) o.DestroyNow();
			pendingDestroys.Clear();
			if (pendingScene != null)
			{
				var next = pendingScene;
				pendingScene = null;
				LoadScene(next);
				StartScripts();
			}
		}

		// Awake, then Start, once for each script on an active object, in the order they were added. A
		// script whose object another Start hides waits for its Start until the object is active again.
		static void StartScripts()
		{
			var waking = scripts.Where(s => !awake.Contains(s) && s.gameObject.activeInHierarchy).ToList();
			awake.UnionWith(waking);
			foreach (var s in waking) Call(s, "Awake");
			foreach (var s in scripts.Where(s => awake.Contains(s) && !started.Contains(s)).ToList())
			{
				if (!s.gameObject.activeInHierarchy) continue;
				started.Add(s);
				Call(s, "Start");
			}
		}

		static List<MonoBehaviour> Running() =>
			scripts.Where(s => started.Contains(s) && s.enabled && s.gameObject.activeInHierarchy).ToList();

		static void RunInvokes()
		{
			while (true)
			{
				var next = invokes.Where(i => i.due <= time).OrderBy(i => i.due).FirstOrDefault();
				if (next == null) return;
				if (next.repeatRate > 0) next.due += next.repeatRate;
				else invokes.Remove(next);
				Call(next.script, next.method);
			}
		}

		internal static void AddInvoke(MonoBehaviour script, string method, float delay, float repeatRate) =>
			invokes.Add(new PendingInvoke { script = script, method = method, due = time + delay, repeatRate = repeatRate });

		internal static void Forget(MonoBehaviour script)
		{
			scripts.Remove(script);
			awake.Remove(script);
			started.Remove(script);
			invokes.RemoveAll(i => i.script == script);
		}

		// A message to every script of an active object, public or not. With no receiver the engine
		// logs an error, when one is required, and goes on.
		public static bool Send(GameObject target, string method, object value, bool hasValue, bool requireReceiver)
		{
			if (!target || !target.activeInHierarchy) return false;
			bool received = false;
			foreach (var script in target.components.OfType<MonoBehaviour>().ToList())
				received |= Call(script, method, value, hasValue);
			if (!received && requireReceiver)
				Debug.Log("Error: SendMessage " + method + " has no receiver on " + target.name);
			return received;
		}

		// The host's message with a typed value: the text becomes the receiving method's parameter type
		// (int, float, bool, string, or the GameObject of that name).
		public static bool SendText(GameObject target, string method, string text) =>
			Send(target, method, new TextValue { text = text }, true, true);

		class TextValue
		{
			public string text;

			public object As(Type type) => type == typeof(GameObject)
				? objects.FirstOrDefault(o => o.name == text)
				: Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		static bool Call(MonoBehaviour script, string method, object value = null, bool hasValue = false)
		{
			MethodInfo found = null;
			for (var type = script.GetType(); found == null && type != null; type = type.BaseType)
				found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= (hasValue ? 1 : 0));
			if (found == null) return false;
			try
			{
				var parameters = found.GetParameters();
				if (value is TextValue typed && parameters.Length == 1) value = typed.As(parameters[0].ParameterType);
				found.Invoke(script, parameters.Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
