// Stand-in for UnityEngine.Texture2D (Unity engine): a pixel grid of its size. LoadImage and
// EncodeToPNG are in ImageConversion.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		internal Color[] mPixels = new Color[0];

		public Texture2D() { }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false) { }

		/// <summary>
		/// mipChain is ignored and no mip levels are made.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			Resize(width, height);
			format = textureFormat;
		}

		public TextureFormat format { get; private set; } = TextureFormat.ARGB32;

		internal void Resize(int w, int h)
		{
			base.width = w < 0 ? 0 : w;
			base.height = h < 0 ? 0 : h;
			mPixels = new Color[base.width * base.height];
			for (int i = 0; i < mPixels.Length; i++)
				mPixels[i] = Color.white;
		}

		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					int px = x + i, py = y + j, src = j * blockWidth + i;
					if (px < width && py < height && src < colors.Length)
						mPixels[py * width + px] = colors[src];
				}
			}
		}

		/// <summary>
		/// Unity uploads the changed pixels to the GPU here; this stub uploads nothing.
		/// </summary>
		public void Apply() { }
	}
}
