// Part of the Unity engine stand-in: finds message methods (Awake, Update, OnTriggerEnter2D, Invoke
// targets, ...) by name and parameter count, private ones and those of base classes included, and
// calls them; an exception is printed (as Unity logs it) and the game goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> sCache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int argc)
		{
			if (sCache.TryGetValue((type, name, argc), out MethodInfo found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc)
					{
						found = m;
						break;
					}
			sCache[(type, name, argc)] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			catch (Exception e)
			{
				Report(e);
			}
			return null;
		}

		internal static object Send(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = Find(b.GetType(), name, args.Length);
			return m == null ? null : Call(b, m, args);
		}

		// to every script on the object
		internal static void SendAll(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.mComponents.ToArray())
				if (c is MonoBehaviour b && !b.mDestroyed)
					Send(b, name, args);
		}

		internal static void Report(Exception e) { Player.Print("[Exception] " + e); }
	}
}
