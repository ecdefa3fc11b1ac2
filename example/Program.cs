// Starts the game in the host and reads commands from standard input until it ends or the game quits.
// Options: --lang ja|en (default: ja), --screen WIDTHxHEIGHT (default: 1080x1920).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		var language = SystemLanguage.Japanese;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--lang") language = args[i + 1] == "en" ? SystemLanguage.English : SystemLanguage.Japanese;
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
		}
		Host.Boot("playerprefs.prefs", language);
		Console.WriteLine("scene " + EngineLoop.scene);
		string line;
		while (!EngineLoop.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				string output = Host.Command(line);
				if (output != null) Console.WriteLine(output);
			}
			catch (Exception e)
			{
				// As in the engine, a script's exception is logged and the game goes on.
				Console.WriteLine(e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
			}
		}
		EngineLoop.Quit();
		Console.WriteLine("quit");
	}
}
