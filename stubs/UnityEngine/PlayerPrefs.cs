// Stand-in for UnityEngine.PlayerPrefs: kept in a text file, written on Save and on quit.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path = "playerprefs.prefs";
		static Dictionary<string, string> values;

		// Reads the store from a file; a missing file gives an empty store.
		public static void Load(string file)
		{
			path = file;
			values = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) Load(path);
				return values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key)
		{
			int v;
			return Values.TryGetValue(key, out string s) && int.TryParse(s, out v) ? v : 0;
		}

		public static string GetString(string key) { return Values.TryGetValue(key, out string s) ? s : ""; }

		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var pair in Values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(path, lines);
		}
	}
}
