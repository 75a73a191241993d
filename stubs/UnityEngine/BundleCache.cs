// Part of the Unity engine stand-in: where downloaded asset bundles are kept,
// PLAYER_DATA/bundles/<name made from the URL>/<hash or version>.
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.StandIn
{
	internal static class BundleCache
	{
		internal static string PathFor(string url, string version)
		{
			var sb = new StringBuilder();
			foreach (char c in url ?? "")
				sb.Append(char.IsLetterOrDigit(c) || c == '.' || c == '-' ? c : '_');
			string name = sb.ToString();
			if (name.Length > 80)
			{
				byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(url));
				name = name.Substring(name.Length - 60) + "_" + System.Convert.ToHexString(h, 0, 6).ToLowerInvariant();
			}
			return Path.Combine(Settings.DataDir, "bundles", name, version);
		}

		internal static string PathFor(string url, Hash128 hash) { return PathFor(url, hash.ToString()); }

		internal static string PathFor(string url, int version) { return PathFor(url, "v" + version); }
	}
}
