// Stand-in for the game's own server: the images and videos it hands out (a blank 1×1 PNG, an empty video).
namespace GameServer
{
	public static class Images
	{
		public static readonly byte[] BlankPng = System.Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

		public static bool IsImage(string path)
		{
			string p = path.ToLowerInvariant();
			return p.EndsWith(".png") || p.EndsWith(".jpg") || p.EndsWith(".jpeg") || p.EndsWith(".gif");
		}

		public static bool IsVideo(string path)
		{
			string p = path.ToLowerInvariant();
			return p.EndsWith(".mp4") || p.EndsWith(".webm") || p.EndsWith(".mov") || p.EndsWith(".avi");
		}
	}
}
