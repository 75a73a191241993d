// Stand-in for UnityEngine.TextAsset (Unity engine): a text file asset (from an asset bundle's .txt entry).
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] mBytes = new byte[0];

		public TextAsset() { }

		public TextAsset(string text) { mBytes = Encoding.UTF8.GetBytes(text ?? ""); }

		internal TextAsset(byte[] bytes) { mBytes = bytes ?? new byte[0]; }

		public string text
		{
			get
			{
				bool bom = mBytes.Length >= 3 && mBytes[0] == 0xEF && mBytes[1] == 0xBB && mBytes[2] == 0xBF;
				return bom ? Encoding.UTF8.GetString(mBytes, 3, mBytes.Length - 3) : Encoding.UTF8.GetString(mBytes);
			}
		}

		public byte[] bytes { get { return mBytes; } }

		public override string ToString() { return text; }
	}
}
