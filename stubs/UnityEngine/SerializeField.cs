// Stand-in for UnityEngine.SerializeField (Unity engine): an editor attribute with no effect headless; the stand-in's JsonUtility and prefab wiring read it.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
