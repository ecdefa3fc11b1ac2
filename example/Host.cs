// Does the engine's part for the game: loads the scenes, runs frames of a fixed step and passes
// on the player's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float step = 0.02f;
	static bool loaded;

	public static void Boot(string prefsFile, SystemLanguage language)
	{
		PlayerPrefs.Load(prefsFile);
		Application.systemLanguage = language;
		EngineLoop.quit = false;
		EngineLoop.sceneBuilder = name =>
		{
			loaded = true;
			Scenes.Build(name);
		};
		EngineLoop.LoadScene("Main");
		EngineLoop.Frame(step);
	}

	public static void Wait(float seconds)
	{
		for (float t = 0; t < seconds && !EngineLoop.quit; t += step) EngineLoop.Frame(step);
	}

	// Finds a scene object by name, inactive ones too; "NAME#2" is the second of that name.
	public static GameObject Find(string name)
	{
		int nth = 1;
		int hash = name.LastIndexOf('#');
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth)) name = name.Substring(0, hash);
		foreach (GameObject go in EngineLoop.objects)
			if (go.name == name && --nth == 0) return go;
		return null;
	}

	// A button's OnClick: calls a public method of a script on the object, then runs one frame.
	public static string Tap(string objectName, string method, string arg = null)
	{
		GameObject go = Find(objectName);
		if (go == null) return "no object " + objectName;
		UIButton guard;
		if (Scenes.guards.TryGetValue(objectName + "." + method, out guard) && !guard.isEnabled) return method + ": button disabled";
		foreach (MonoBehaviour script in go.GetComponentsInChildren<MonoBehaviour>())
		{
			MethodInfo m = script.gameObject == go ? script.GetType().GetMethod(method) : null;
			if (m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
			object result = m.Invoke(script, args);
			EngineLoop.Frame(step);
			return m.ReturnType == typeof(void) ? null : method + " returned " + result;
		}
		return "no method " + method + " on " + objectName;
	}

	public static void Key(string name)
	{
		Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), name));
		EngineLoop.Frame(step);
	}

	// Each active label's text and each active sprite's name, in scene order.
	public static string Show()
	{
		var text = new StringBuilder("[" + EngineLoop.scene + "]\n");
		foreach (GameObject go in EngineLoop.objects)
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.text != "") text.Append(go.name + ": " + label.text.Replace("\n", " ") + "\n");
			UISprite sprite = go.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(go.name + " [" + sprite.spriteName + "]\n");
		}
		return text.ToString();
	}

	// One command line; returns what it prints.
	public static string Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return null;
		loaded = false;
		string output;
		switch (w[0])
		{
			case "wait": Wait(float.Parse(w[1], CultureInfo.InvariantCulture)); output = null; break;
			case "tap": output = w.Length < 3 ? "usage: tap OBJECT METHOD [ARG]" : Tap(w[1], w[2], w.Length > 3 ? w[3] : null); break;
			case "key": Key(w[1]); output = null; break;
			case "show": output = Show(); break;
			case "pause": EngineLoop.Pause(true); output = null; break;
			case "resume": EngineLoop.Pause(false); EngineLoop.Frame(step); output = null; break;
			default: output = "commands: wait SECONDS, tap OBJECT METHOD [ARG], key NAME, show, pause, resume"; break;
		}
		if (loaded)
		{
			EngineLoop.Frame(step);
			output = (output == null ? "" : output + "\n") + "scene " + EngineLoop.scene;
		}
		return output;
	}
}
