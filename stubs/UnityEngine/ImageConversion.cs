// Stand-in for UnityEngine.ImageConversion (Unity engine): PNG in and out of a Texture2D. LoadImage
// takes the size from a PNG's header (the pixels stay blank); EncodeToPNG writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public static class ImageConversion
	{
		static readonly byte[] kSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			if (data == null || data.Length < 24)
				return false;
			// Anything but PNG is rejected here, while Unity's LoadImage also decodes JPG data.
			for (int i = 0; i < 8; i++)
			{
				if (data[i] != kSignature[i])
					return false;
			}
			tex.Resize(BigEndian(data, 16), BigEndian(data, 20));
			return true;
		}

		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			int w = Math.Max(tex.width, 1), h = Math.Max(tex.height, 1);
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)   // PNG rows go top-down, texture rows bottom-up
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = (x < tex.width && y < tex.height) ? tex.mPixels[y * tex.width + x] : Color.clear;
					raw.WriteByte(Byte(c.r));
					raw.WriteByte(Byte(c.g));
					raw.WriteByte(Byte(c.b));
					raw.WriteByte(Byte(c.a));
				}
			}
			var z = new MemoryStream();
			using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true))
				raw.WriteTo(zs);

			var png = new MemoryStream();
			png.Write(kSignature, 0, 8);
			var ihdr = new byte[13];
			PutBigEndian(ihdr, 0, w);
			PutBigEndian(ihdr, 4, h);
			ihdr[8] = 8;   // bit depth
			ihdr[9] = 6;   // RGBA
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static byte Byte(float f) { return (byte)(f <= 0f ? 0 : (f >= 1f ? 255 : Math.Round(f * 255f))); }

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		static void PutBigEndian(byte[] b, int at, int v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			var head = new byte[8];
			PutBigEndian(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
				head[4 + i] = (byte)type[i];
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(head, 4, 4, 0xFFFFFFFFu);
			crc = Crc(data, 0, data.Length, crc) ^ 0xFFFFFFFFu;
			var tail = new byte[4];
			PutBigEndian(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		static uint Crc(byte[] b, int at, int n, uint c)
		{
			for (int i = at; i < at + n; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			}
			return c;
		}
	}
}
