// Stand-in for UnityEngine.UI.MaskableGraphic (Unity UI): a UI element a mask may clip.
namespace UnityEngine.UI
{
	public abstract class MaskableGraphic : Graphic
	{
	}
}
