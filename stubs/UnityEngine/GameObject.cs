// Stand-in for UnityEngine.GameObject (Unity engine): an object with components, a RectTransform as its
// transform, an active flag and a tag. Objects of a prefab template are not in the world.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal readonly bool mInWorld;
		internal readonly RectTransform mTransform;
		internal bool mActive = true;
		internal string mScene;

		/// <summary>
		/// Any string is stored here, while Unity throws when a tag that isn't defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new RectTransform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			mInWorld = World.sTemplate == 0;
			if (mInWorld)
				World.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return mTransform; } }

		/// <summary>
		/// Plain comparison here; Unity also logs an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy
		{
			get { return mActive && (mTransform.mParent == null || mTransform.mParent.gameObject.activeInHierarchy); }
		}

		// legacy property
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		// in the world, alive and active: gets messages
		internal bool Live { get { return mInWorld && !mDestroyed && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (mActive == value)
				return;
			mActive = value;
			World.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
				return mTransform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && mInWorld)
			{
				World.sBehaviours.Add(b);
				World.Sync(b);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T t)
					return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return default(T);
			T t = GetComponent<T>();
			if (t != null)
				return t;
			foreach (Transform child in mTransform.mChildren)
			{
				t = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if (t != null)
					return t;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in mComponents)
				if (c is T t)
					list.Add(t);
			foreach (Transform child in mTransform.mChildren)
				child.gameObject.Collect(list, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform p = mTransform; p != null; p = p.mParent)
			{
				if (!p.gameObject.activeInHierarchy)
					continue;
				T t = p.gameObject.GetComponent<T>();
				if (t != null)
					return t;
			}
			return default(T);
		}

		// an active object in the world by name, or by path "Root/Child"
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in World.sObjects.ToArray())
			{
				if (!go.Live || go.name != parts[0] || (parts.Length > 1 && go.mTransform.mParent != null))
					continue;
				if (parts.Length == 1)
					return go;
				Transform t = go.transform.Find(name.TrimStart('/').Substring(parts[0].Length + 1));
				if (t != null && t.gameObject.Live)
					return t.gameObject;
			}
			return null;
		}
	}
}
