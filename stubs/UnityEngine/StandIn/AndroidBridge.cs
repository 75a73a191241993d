// Stand-in for the Java side of Unity's Android bridge (AndroidJavaClass/AndroidJavaObject): a plug-in
// stand-in registers a handler per Java class name; a call to a class with no handler prints
// "[Android] Class.method(args)" and returns the default value.
// The handler gets the method name (for GetStatic the field name) and the arguments.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
	public static class AndroidBridge
	{
		static readonly Dictionary<string, Func<string, object[], object>> sHandlers = new Dictionary<string, Func<string, object[], object>>();

		public static void Register(string javaClass, Func<string, object[], object> handler)
		{
			lock (sHandlers)
				sHandlers[javaClass] = handler;
		}

		internal static object Call(string javaClass, string member, object[] args, Type returnType)
		{
			Func<string, object[], object> handler;
			lock (sHandlers)
				sHandlers.TryGetValue(javaClass, out handler);
			if (handler != null)
				return handler(member, args ?? new object[0]);
			Player.Print("[Android] " + javaClass + "." + member + "(" + Join(args) + ")");
			if (returnType == typeof(AndroidJavaObject))
				return new AndroidJavaObject(javaClass + "." + member);   // so chained calls print too
			return null;
		}

		static string Join(object[] args)
		{
			if (args == null)
				return "";
			var parts = new List<string>();
			foreach (object a in args)
			{
				if (a == null)
					parts.Add("null");
				else if (a is string)
					parts.Add("\"" + a + "\"");
				else if (a is AndroidJavaObject)
					parts.Add(((AndroidJavaObject)a).mClassName);
				else
					parts.Add(a.ToString());
			}
			return string.Join(", ", parts);
		}
	}
}
