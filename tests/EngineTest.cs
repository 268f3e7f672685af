using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: tests run one at a time, each from a clean engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest() => EngineLoop.Reset();

	protected static T Add<T>(GameObject gameObject) where T : Component => Scenes.Add<T>(gameObject);

	protected static GameObject Obj(string name) => Host.Find(name);
	protected static bool Active(string name) => Host.Find(name).activeSelf;
	protected static string Text(string name) => Host.Find(name).GetComponent<UnityEngine.UI.Text>().text;
	protected static string Output(System.Action action)
	{
		var output = new System.IO.StringWriter();
		var console = System.Console.Out;
		System.Console.SetOut(output);
		try { action(); }
		finally { System.Console.SetOut(console); }
		return output.ToString();
	}

	// The ad stand-in's game complete screens that the action brings.
	protected static int Completions(System.Action action) => Output(action).Split("game complete screen").Length - 1;

	// Contacts in one physics step: each OTHER's collider in OBJECT's trigger, with no frame between them.
	protected static void OneStep(string message, string target, params string[] others)
	{
		foreach (var other in others) EngineLoop.Send(Obj(target), message, Obj(other).GetComponent<Collider>(), true, false);
	}

	protected static void StartLevel(string scene, int level)
	{
		PlayerPrefs.SetInt("LevelNo", level);
		Host.Start(scene);
	}

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands) Host.Execute(command);
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) EngineLoop.Step(seconds);
	}
}
