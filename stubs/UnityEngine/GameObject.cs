// Stand-in for UnityEngine.GameObject: activation, components, children, lookup and SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Awaken();
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t) transform = t;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Awaken();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Collect(found);
		}

		// Calls the method of that name, of any access, on each component; inactive objects get nothing.
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed) received |= b.Call(methodName, value);
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject o in EngineLoop.objects.ToArray())
				if (o.name == name && o.activeInHierarchy) return o;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject o in EngineLoop.objects.ToArray())
				if (o.tag == tag && o.activeInHierarchy) return o;
			return null;
		}

		// Runs Awake on components that become active for the first time.
		internal void Awaken()
		{
			if (EngineLoop.loading || !EngineLoop.objects.Contains(this) || !activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && !b.destroyed)
				{
					b.awoken = true;
					b.Call("Awake", null);
				}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Awaken();
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component c in components)
				c.destroyed = true;
			transform.parent = null;
			destroyed = true;
			EngineLoop.objects.Remove(this);
		}

		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = Clone(original, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
							f.SetValue(pair.Value, CopyValue(f.GetValue(from), map));
			return copy;
		}

		static GameObject Clone(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					var n = (Component)Activator.CreateInstance(c.GetType());
					copy.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			if (v is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			return v;
		}
	}
}
