using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: tests run one at a time, each from a clean engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
	protected EngineTest() => EngineLoop.Reset();

	protected static T Add<T>(GameObject gameObject) where T : Component => (T)gameObject.AddComponent(typeof(T));

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) EngineLoop.Step(seconds);
	}
}
