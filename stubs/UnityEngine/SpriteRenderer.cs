// Stand-in for UnityEngine.SpriteRenderer (Unity engine): holds its sprite and colour; nothing is drawn.
namespace UnityEngine
{
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
