// Stand-in for UnityEngine.UI.Text (Unity UI): a UI label; the Player lists the texts of the active ones.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}
}
