// Stand-in for UnityEngine.Material (Unity engine): a render material; nothing is drawn headless.
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
