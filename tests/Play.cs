// Starts the game as example/ does, on a fresh save that a test sets up, and plays it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// GlobalParam as a new run has it.
	static readonly Lazy<Dictionary<FieldInfo, object>> initial = new Lazy<Dictionary<FieldInfo, object>>(() =>
	{
		var values = new Dictionary<FieldInfo, object>();
		foreach (FieldInfo f in typeof(GlobalParam).GetFields())
			values[f] = f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null);
		return values;
	});

	static readonly string dir = Path.Combine(Path.GetTempPath(), "idle-rpg-tests");

	// Resets the game's statics and starts "Main" with these saved values (key, value, ...).
	public static void Start(params string[] prefs) { Start(SystemLanguage.Japanese, prefs); }

	public static void Start(SystemLanguage language, params string[] prefs)
	{
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		string file = Path.Combine(dir, "test.prefs");
		File.Delete(file);
		PlayerPrefs.Load(file);
		for (int i = 0; i + 1 < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		PlayerPrefs.Save();
		Restart(language);
	}

	// A new run on the same save.
	public static void Restart(SystemLanguage language = SystemLanguage.Japanese)
	{
		EngineLoop.Quit();
		foreach (FieldInfo f in typeof(GlobalParam).GetFields())
		{
			object first = initial.Value[f];
			f.SetValue(null, first is Array a ? a.Clone() : first);
		}
		typeof(BattleController).GetField("loadFlg", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Social.scores.Clear();
		UnityEngine.Random.InitState(7);
		Host.Boot(Path.Combine(dir, "test.prefs"), language);
	}

	// Tutorial finished, so play is not paused by it.
	public static string[] Done(params string[] prefs)
	{
		var all = new string[prefs.Length + 4];
		all[0] = "TyutorealFlg"; all[1] = "true"; all[2] = "TyutorealNum"; all[3] = "9";
		prefs.CopyTo(all, 4);
		return all;
	}

	// Levels for the whole party.
	public static string[] Levels(int level, params string[] prefs)
	{
		var all = new string[prefs.Length + 10];
		for (int i = 0; i < 5; i++) { all[2 * i] = "PlayerLV" + i; all[2 * i + 1] = level.ToString(); }
		prefs.CopyTo(all, 10);
		return all;
	}

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UILabel>(name).text; }

	// Runs frames until the condition holds; false after the given seconds.
	public static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += Host.step)
		{
			if (done()) return true;
			EngineLoop.Frame(Host.step);
		}
		return done();
	}

	// What the game prints while the action runs.
	public static string Output(Action action)
	{
		TextWriter old = Console.Out;
		var text = new StringWriter();
		Console.SetOut(text);
		try { action(); }
		finally { Console.SetOut(old); }
		return text.ToString();
	}

	public static string Ticks(double secondsAgo) { return DateTime.Now.AddSeconds(-secondsAgo).Ticks.ToString(); }
}
