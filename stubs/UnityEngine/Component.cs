// Stand-ins for UnityEngine.Component, Transform, Behaviour and MonoBehaviour, with Invoke and
// coroutines (yielding null or WaitForSeconds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	// Positions are world positions; a parent does not move its children.
	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
		readonly List<Routine> routines = new List<Routine>();

		class Routine
		{
			public string name;
			public IEnumerator body;
			public float wait;
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		// Calls a method of any access by name; false when the type has none.
		internal bool Call(string methodName, object arg)
		{
			var key = new KeyValuePair<Type, string>(GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo[] found))
			{
				var list = new List<MethodInfo>();
				for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1) list.Add(m);
				methods[key] = found = list.ToArray();
			}
			foreach (MethodInfo m in found)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0 && arg != null) continue;
				object result;
				try
				{
					result = m.Invoke(this, ps.Length == 0 ? null : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) });
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
				if (result is IEnumerator routine) StartRoutine(methodName, routine);
				return true;
			}
			return false;
		}

		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, time)); }

		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.Key == methodName); }

		public void StartCoroutine(string methodName) { Call(methodName, null); }

		public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

		void StartRoutine(string name, IEnumerator body)
		{
			var r = new Routine { name = name, body = body };
			routines.Add(r);
			Step(r);
		}

		void Step(Routine r)
		{
			if (!r.body.MoveNext()) routines.Remove(r);
			else r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
		}

		// Invokes run even on inactive objects; coroutines only while the object is active.
		internal void Tick(float dt)
		{
			var due = new List<string>();
			for (int i = 0; i < invokes.Count; i++)
			{
				float left = invokes[i].Value - dt;
				if (left <= 0) { due.Add(invokes[i].Key); invokes.RemoveAt(i--); }
				else invokes[i] = new KeyValuePair<string, float>(invokes[i].Key, left);
			}
			foreach (string name in due)
				if (!destroyed) Call(name, null);
			if (!gameObject.activeInHierarchy) return;
			foreach (Routine r in routines.ToArray())
			{
				r.wait -= dt;
				if (r.wait <= 0 && routines.Contains(r)) Step(r);
			}
		}
	}
}
