// The engine's frame loop, as the host drives it: scene loading, Start, Update, invokes,
// coroutines, timed destruction, application pause and quit. Not an engine class.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// The scene's objects, inactive ones included; prefabs are not among them.
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<float, Action>> later = new List<KeyValuePair<float, Action>>();
		internal static bool loading;
		internal static string levelToLoad;
		public static bool quit;
		public static string scene;

		// Builds a scene by name; set by the host.
		public static Action<string> sceneBuilder;

		internal static void Later(float t, Action action) { later.Add(new KeyValuePair<float, Action>(t, action)); }

		// Takes an object and its children out of the scene: it is kept as a prefab to copy.
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray()) go.DestroyNow();
			later.Clear();
			levelToLoad = null;
			loading = true;
			try { sceneBuilder(name); }
			finally { loading = false; }
			scene = name;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) go.Awaken();
		}

		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour b) list.Add(b);
			return list;
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		public static void Frame(float dt)
		{
			Time.deltaTime = dt;
			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour b in list)
				if (!b.started && Live(b))
				{
					b.started = true;
					Run(() => b.Call("Start", null));
				}
			foreach (MonoBehaviour b in list)
				if (b.started && Live(b)) Run(() => b.Call("Update", null));
			foreach (MonoBehaviour b in list)
				if (!b.destroyed) Run(() => b.Tick(dt));
			for (int i = 0; i < later.Count; i++)
			{
				float left = later[i].Key - dt;
				if (left > 0) later[i] = new KeyValuePair<float, Action>(left, later[i].Value);
				else
				{
					Action act = later[i].Value;
					later.RemoveAt(i--);
					act();
				}
			}
			Input.down.Clear();
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				LoadScene(name);
			}
		}

		// As in the engine, a script's exception is logged and the frame goes on.
		static void Run(Action call)
		{
			try { call(); }
			catch (Exception e) { Debug.LogError(e); }
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b)) b.Call("OnApplicationPause", paused);
		}

		public static void Quit()
		{
			PlayerPrefs.Save();
			quit = true;
		}
	}
}
