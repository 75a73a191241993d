// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine): an editor attribute with no effect headless.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
