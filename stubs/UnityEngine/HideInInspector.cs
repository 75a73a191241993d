// Stand-in for UnityEngine.HideInInspector (Unity engine): an editor attribute with no effect headless.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}
