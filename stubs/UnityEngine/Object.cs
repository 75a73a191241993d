// Stand-in for UnityEngine.Object (Unity engine): base of every engine object. A destroyed object
// equals null; Destroy is deferred to the end of the frame; Instantiate deep-clones a hierarchy.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		internal int mId = NewId();
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public int GetInstanceID() { return mId; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static int NewId() { return ++sNextId; }

		internal static bool Alive(Object o) { return (object)o != null && !o.mDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null)
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (Alive(obj))
				World.DestroyLater(obj, t);
		}

		public static void DontDestroyOnLoad(Object target) { World.KeepOnLoad(target); }

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Cloner.Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in World.sObjects)
			{
				if (go.mDestroyed || !go.activeInHierarchy)
					continue;
				if (go is T g)
					return g;
				foreach (Component c in go.mComponents)
					if (c is T t)
						return t;
			}
			return null;
		}
	}
}
