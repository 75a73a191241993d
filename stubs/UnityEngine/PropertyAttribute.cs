// Stand-in for UnityEngine.PropertyAttribute (Unity engine): an editor attribute with no effect headless.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}
}
