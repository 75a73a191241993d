// Stand-in for UnityEngine.UI.RawImage (Unity UI): a UI element showing a texture.
namespace UnityEngine.UI
{
	public class RawImage : MaskableGraphic
	{
		public Texture texture;
	}
}
