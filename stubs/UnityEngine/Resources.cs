// Stand-in for UnityEngine.Resources (Unity engine): Load<T>(path) reads Resources/<path>.prefab beside
// the program if it exists; otherwise a component type gives a prefab holding it (wired), a GameObject
// an empty prefab, an asset type a blank asset named after the path. Loads are cached.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			string last = path.Substring(path.LastIndexOf('/') + 1);
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
			bool prefab = File.Exists(file);
			string key = prefab ? path : type.FullName + "|" + path;
			if (!sCache.TryGetValue(key, out Object o) || !o)
			{
				if (prefab)
					o = Prefabs.Parse(File.ReadAllText(file), last);
				else if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
				{
					World.sTemplate++;
					try
					{
						GameObject g = new GameObject(last);
						if (type != typeof(GameObject))
							g.AddComponent(type);
						Wiring.Wire(new List<GameObject> { g });
						o = g;
					}
					finally
					{
						World.sTemplate--;
					}
				}
				else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Object) && !typeof(Component).IsAssignableFrom(type))
				{
					o = (Object)Activator.CreateInstance(type, true);
					o.name = path;
				}
				sCache[key] = o;
			}
			if (o is GameObject go && type != typeof(GameObject) && type != typeof(Object))
				return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { mDone = true, mProgress = 1f }; }

		internal static void Reset() { sCache.Clear(); }
	}
}
