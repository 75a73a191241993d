// Stand-in for UnityEngine.AndroidJavaObject (Unity engine, Android bridge): calls go to the handler
// registered for the class with StandIn.AndroidBridge, else are printed and answer the default.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string mClassName;

		/// <summary>
		/// Constructor arguments are ignored in this stub; Unity passes them to the Java
		/// constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className;
		}

		public void Call(string methodName, params object[] args) { AndroidBridge.Call(mClassName, methodName, args, typeof(void)); }

		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Convert<ReturnType>(AndroidBridge.Call(mClassName, methodName, args, typeof(ReturnType))); }

		public void CallStatic(string methodName, params object[] args) { AndroidBridge.Call(mClassName, methodName, args, typeof(void)); }

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Convert<ReturnType>(AndroidBridge.Call(mClassName, methodName, args, typeof(ReturnType))); }

		public FieldType GetStatic<FieldType>(string fieldName) { return Convert<FieldType>(AndroidBridge.Call(mClassName, fieldName, new object[0], typeof(FieldType))); }

		/// <summary>
		/// Does nothing here; Unity releases the Java reference.
		/// </summary>
		public void Dispose() { }

		static T Convert<T>(object v)
		{
			if (v == null)
				return default(T);
			if (v is T)
				return (T)v;
			return (T)System.Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
