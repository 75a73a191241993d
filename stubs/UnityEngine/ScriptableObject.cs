// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset base class.
namespace UnityEngine
{
	public class ScriptableObject : Object
	{
	}
}
