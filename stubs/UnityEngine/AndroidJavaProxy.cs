// Stand-in for UnityEngine.AndroidJavaProxy (Unity engine, Android bridge): a C# object implementing a
// Java interface. Invoke(name, args) calls the proxy's method of that name (private ones too), as
// Unity does when Java calls the interface; plug-in stand-ins use it to call back.
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = new AndroidJavaClass(javaInterface);
		}

		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			for (System.Type t = GetType(); t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == methodName && m.GetParameters().Length == args.Length)
						return m.Invoke(this, args) as AndroidJavaObject;
				}
			}
			Debug.LogWarning("AndroidJavaProxy: no method " + methodName + " on " + GetType().Name);
			return null;
		}
	}
}
