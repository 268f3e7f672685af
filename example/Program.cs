using System;
using UnityEngine;

// The host: loads a scene (MainMenu unless one is named) and runs one command a line from standard input.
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
