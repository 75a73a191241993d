// Stand-in for UnityEngine.UI.Image (Unity UI): a UI picture.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		// the element takes its sprite's pixel size
		public void SetNativeSize()
		{
			if (sprite == null || rectTransform == null)
				return;
			rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}
}
