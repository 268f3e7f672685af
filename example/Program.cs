using System;
using UnityEngine;

// The host: loads a scene (MainMenu unless one is named, at the level given after it, saved as LevelNo
// as the level selection does) and runs one command a line from standard input.
if (args.Length > 1) PlayerPrefs.SetInt("LevelNo", int.Parse(args[1]));
Host.Start(args.Length > 0 ? args[0] : "MainMenu");
string line;
while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
{
	try
	{
		Host.Execute(line);
	}
	catch (Exception e)
	{
		Console.WriteLine("Script error: " + e);
	}
}
