// Stand-in for UnityEngine.Object: the base of everything in a scene. A destroyed object
// compares equal to null and converts to false, as in the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Destroys at the end of the frame, or t seconds of game time later.
		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj)) EngineLoop.Later(t, () => obj.DestroyNow());
		}

		internal virtual void DestroyNow() { destroyed = true; }

		// Copies the object with its children and components; references inside the copy point at the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Copy(comp != null ? comp.gameObject : (GameObject)original, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Awaken();
			return comp != null ? map[comp] : copy;
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class ExecuteInEditModeAttribute : System.Attribute { }
}
