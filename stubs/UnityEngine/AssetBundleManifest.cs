// Stand-in for UnityEngine.AssetBundleManifest (Unity engine): the bundle names and their hashes,
// read from AssetBundleManifest.json in the platform bundle ({"bundles": {"name": "<hash hex>"}}).
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// GetAllDependencies and GetDirectDependencies, which Unity's manifest has, are absent in this
	/// stub.
	/// </summary>
	public class AssetBundleManifest : Object
	{
		readonly List<string> mNames = new List<string>();
		readonly Dictionary<string, Hash128> mHashes = new Dictionary<string, Hash128>();

		internal static AssetBundleManifest Parse(string json)
		{
			var m = new AssetBundleManifest();
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement bundles;
				if (doc.RootElement.TryGetProperty("bundles", out bundles) && bundles.ValueKind == JsonValueKind.Object)
				{
					foreach (JsonProperty p in bundles.EnumerateObject())
					{
						m.mNames.Add(p.Name);
						m.mHashes[p.Name] = Hash128.Parse(p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
					}
				}
			}
			return m;
		}

		public string[] GetAllAssetBundles() { return mNames.ToArray(); }

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			Hash128 h;
			return mHashes.TryGetValue(assetBundleName ?? "", out h) ? h : new Hash128();
		}
	}
}
