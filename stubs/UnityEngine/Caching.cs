// Stand-in for UnityEngine.Caching (Unity engine): the asset bundle cache in PLAYER_DATA/bundles
// (see BundleCache), always ready.
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(BundleCache.PathFor(url, hash)); }

		public static bool MarkAsUsed(string url, Hash128 hash) { return Touch(BundleCache.PathFor(url, hash)); }

		public static bool MarkAsUsed(string url, int version) { return Touch(BundleCache.PathFor(url, version)); }

		static bool Touch(string path)
		{
			if (!File.Exists(path))
				return false;
			File.SetLastWriteTimeUtc(path, System.DateTime.UtcNow);
			return true;
		}
	}
}
