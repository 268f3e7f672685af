/*
 * Starts a registered scene and runs one frame so its scripts wake. Each typed line then becomes a
 * message, a field change or a contact sent through EngineLoop, followed by one frame of FrameTime
 * seconds. Every command names its objects through Find, which also sees inactive ones.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part, in place of the engine's player: it loads the scenes built in Scenes and turns
// typed commands into clicks, input, physics contacts and frames.
public static class Host
{
	public const float FrameTime = 0.02f;

	/// <summary>
	/// Scenes must be registered before the load. The one Step afterwards runs Awake and Start, so
	/// the first command meets started scripts.
	/// </summary>
	public static void Start(string scene)
	{
		Scenes.Register();
		EngineLoop.LoadScene(scene);
		EngineLoop.Step(FrameTime);
	}

	// Any live object of that name, active ones first.
	public static GameObject Find(string name) =>
		EngineLoop.Objects.Where(o => o.name == name).OrderBy(o => o.activeSelf ? 0 : 1).FirstOrDefault();

	/// <summary>
	/// The frame count is the rounded quotient: 1 second gives 50 frames, while 0.01 gives 0.5,
	/// which Math.Round takes to the even 0, so no frame runs.
	/// </summary>
	public static void Wait(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++) EngineLoop.Step(FrameTime);
	}

	// One command, then one frame.
	public static void Execute(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		var target = words.Length > 1 ? Find(words[1]) : null;
		var other = words.Length > 2 ? Find(words[2]) : null;
		// rest is everything from the third word on, so "set Label Hello there" gives the text
		// "Hello there".
		string rest = words.Length > 2 ? string.Join(" ", words.Skip(2)) : "";
		switch (words[0])
		{
			case "wait" when words.Length == 2:
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "prefs":
				foreach (var pref in EngineLoop.Prefs) Console.WriteLine(pref.Key + " = " + pref.Value);
				break;
			case "send" when target && words.Length >= 3:
				if (words.Length == 3) target.SendMessage(words[2]);
				else EngineLoop.SendText(target, words[2], string.Join(" ", words.Skip(3)));
				break;
			// The player's typing into an input field, or ticking a toggle, before the send of its event.
			case "set" when target && (target.GetComponent<Text>() || target.GetComponent<Toggle>()):
				if (target.GetComponent<Text>()) target.GetComponent<Text>().text = rest;
				else target.GetComponent<Toggle>().isOn = bool.Parse(rest);
				break;
			case "enter" or "stay" or "exit" when target && other:
				var collider = other.GetComponent<Collider>();
				// The message name comes from the command word, so "enter" gives OnTriggerEnter.
				// With requireReceiver false, a target with no such handler stays silent.
				if (collider) EngineLoop.Send(target, "OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1), collider, true, false);
				else Console.WriteLine(other.name + " has no collider");
				break;
			case "hit" when target && other:
				EngineLoop.Send(target, "OnCollisionEnter", new Collision(other), true, false);
				break;
			case "show" when target:
				Console.WriteLine(target.name + ": active " + target.activeSelf + ", position " + target.transform.position +
					", scale " + target.transform.localScale + ", text \"" +
					(target.GetComponent<Text>()?.text ?? target.GetComponent<TextMesh>()?.text) + "\"" +
					(target.GetComponent<Image>() ? ", colour " + target.GetComponent<Image>().color : "") +
					(target.GetComponent<Toggle>() ? ", on " + target.GetComponent<Toggle>().isOn : ""));
				break;
			default:
				bool contact = words[0] is "enter" or "stay" or "exit" or "hit";
				// An unknown command, or one whose guard failed, ends here without a frame. A
				// missing second word's object is reported first, then a contact's missing third;
				// "hit Tractor Rock" with no Rock gives "No object named Rock".
				Console.WriteLine(words.Length > 1 && !target ? "No object named " + words[1]
					: contact && words.Length > 2 && !other ? "No object named " + words[2]
					: "Unknown command: " + line);
				return;
		}
		EngineLoop.Step(FrameTime);
	}
}
