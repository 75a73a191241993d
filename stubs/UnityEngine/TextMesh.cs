// Stand-in for UnityEngine.TextMesh (Unity engine): world-space text; the Player lists the active ones.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
