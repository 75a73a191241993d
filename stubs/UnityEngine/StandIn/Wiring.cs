// Part of the Unity engine stand-in: the generic wiring rule. In Unity a scene or a prefab holds its
// fields already wired; here, after a scene's roots or a prefab are built, each still-null public or
// [SerializeField] field of a game script whose type is an engine object is filled:
//   GameObject                -> a new inactive child named after the field;
//   engine component          -> a new active child holding that component (Transform: its transform);
//   game MonoBehaviour type   -> the existing object of that type in the same scene/prefab, else a new
//                                active child holding it, wired the same way;
//   asset (Sprite, AudioClip, Material, Texture2D, TextAsset, ...) -> a blank asset named after the field;
//   arrays and List<T> of those -> 10 elements (game types: the 1st..10th existing object, else new
//                                ones); of assets -> 128 blank assets.
// Abstract types, Object/Component/Behaviour/MonoBehaviour and asset bundles stay null. Every game
// type already present is reused, so cycles end. Components added by code at run time are not wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Wiring
	{
		const int Count = 10, AssetCount = 128;

		internal static void Wire(List<GameObject> roots)
		{
			Queue<Component> queue = new Queue<Component>();
			foreach (GameObject root in roots)
				foreach (Component c in root.GetComponentsInChildren<Component>(true))
					if (!Cloner.IsEngine(c.GetType()))
						queue.Enqueue(c);
			while (queue.Count > 0)
			{
				Component c = queue.Dequeue();
				for (Type t = c.GetType(); !Cloner.IsEngine(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (Cloner.Serialized(f) && f.GetValue(c) == null
							&& !(Prefabs.sKeptNull.TryGetValue(c, out HashSet<string> kept) && kept.Contains(f.Name)))
							Fill(c, f, roots, queue);
			}
		}

		static void Fill(Component owner, FieldInfo f, List<GameObject> roots, Queue<Component> queue)
		{
			Type ft = f.FieldType;
			if (ft.IsArray && Fillable(ft.GetElementType()))
			{
				int n = CountOf(ft.GetElementType());
				Array a = Array.CreateInstance(ft.GetElementType(), n);
				for (int i = 0; i < n; i++)
					a.SetValue(Make(ft.GetElementType(), f.Name + i, i, owner, roots, queue), i);
				f.SetValue(owner, a);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Fillable(ft.GetGenericArguments()[0]))
			{
				IList l = (IList)Activator.CreateInstance(ft);
				for (int i = 0, n = CountOf(ft.GetGenericArguments()[0]); i < n; i++)
					l.Add(Make(ft.GetGenericArguments()[0], f.Name + i, i, owner, roots, queue));
				f.SetValue(owner, l);
			}
			else if (Fillable(ft))
				f.SetValue(owner, Make(ft, f.Name, 0, owner, roots, queue));
		}

		static int CountOf(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) ? Count : AssetCount;
		}

		static bool Fillable(Type t)
		{
			return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t.Name != "AssetBundle" && t.Name != "AssetBundleManifest";
		}

		static object Make(Type t, string name, int index, Component owner, List<GameObject> roots, Queue<Component> queue)
		{
			if (!typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject))
			{
				try
				{
					Object asset = (Object)Activator.CreateInstance(t, true);
					asset.name = name;
					return asset;
				}
				catch (MissingMethodException)
				{
					return null;
				}
			}
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && !Cloner.IsEngine(t))
			{
				List<Component> existing = new List<Component>();
				foreach (GameObject root in roots)
					existing.AddRange(root.GetComponentsInChildren<Component>(true));
				existing.RemoveAll(c => !t.IsInstanceOfType(c));
				if (index < existing.Count)
					return existing[index];
			}
			GameObject child = new GameObject(name);
			child.transform.SetParent(owner.transform, false);
			if (t == typeof(GameObject))
			{
				child.mActive = false;
				return child;
			}
			Component made = child.AddComponent(t);
			if (!Cloner.IsEngine(t))
				queue.Enqueue(made);
			return made;
		}
	}
}
