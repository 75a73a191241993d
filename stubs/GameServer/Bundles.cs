// Stand-in for the game's own server: the asset bundles it hands out, built at startup as zip files
// (one entry per asset: name.txt = TextAsset, name.prefab = prefab text, name.png = image) plus the
// platform manifest bundle holding AssetBundleManifest.json with each bundle's hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Bundles
	{
		static readonly DateTimeOffset Stamp = new DateTimeOffset(2020, 1, 1, 0, 0, 0, TimeSpan.Zero);

		/// <summary>bundle name → zip bytes; the manifest bundle is stored under the platform name at request time.</summary>
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		public readonly Dictionary<string, string> Hashes = new Dictionary<string, string>();
		public int MapCount;

		public void Build(Tables tables)
		{
			// assetbundle_0: the stage maps found in Content/maps (<level>.txt), as TextAssets named after the level.
			var maps = new SortedDictionary<int, byte[]>();
			string mapDir = Path.Combine(tables.ContentDir, "maps");
			if (Directory.Exists(mapDir))
				foreach (var f in Directory.GetFiles(mapDir, "*.txt"))
					if (int.TryParse(Path.GetFileNameWithoutExtension(f), out int level))
						maps[level] = File.ReadAllBytes(f);
			MapCount = maps.Count;
			Add("assetbundle_0", maps.Select(kv => (kv.Key + ".txt", kv.Value)));

			foreach (var bundle in tables["bundles"].AsObject())
			{
				var entries = new List<(string, byte[])>();
				foreach (var asset in bundle.Value.AsObject())
				{
					if (asset.Key.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
						entries.Add((asset.Key, Images.BlankPng));
					else
						entries.Add((asset.Key + ".prefab", Encoding.UTF8.GetBytes(PrefabText(asset.Key, (string)asset.Value))));
				}
				Add(bundle.Key, entries);
			}
		}

		/// <summary>A prefab in its plainest form: the object named after the asset, one line per component.</summary>
		static string PrefabText(string name, string components)
		{
			var sb = new StringBuilder(name).Append('\n');
			foreach (var c in (components ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
				sb.Append("  ").Append(c.Trim()).Append('\n');
			return sb.ToString();
		}

		void Add(string name, IEnumerable<(string, byte[])> entries)
		{
			byte[] zip = Zip(entries);
			Files[name] = zip;
			Hashes[name] = Convert.ToHexString(MD5.HashData(zip)).ToLowerInvariant();
		}

		/// <summary>The platform manifest bundle (e.g. Android/Android): AssetBundleManifest.json listing every bundle and its hash.</summary>
		public byte[] Manifest()
		{
			var list = new JsonObject();
			foreach (var kv in Hashes)
				list[kv.Key] = kv.Value;
			var json = new JsonObject { ["bundles"] = list };
			return Zip(new[] { ("AssetBundleManifest.json", Encoding.UTF8.GetBytes(json.ToJsonString())) });
		}

		static byte[] Zip(IEnumerable<(string name, byte[] data)> entries)
		{
			using var ms = new MemoryStream();
			using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				foreach (var (name, data) in entries)
				{
					var e = zip.CreateEntry(name, CompressionLevel.Optimal);
					e.LastWriteTime = Stamp;	// same content, same bytes, same hash across restarts
					using var s = e.Open();
					s.Write(data, 0, data.Length);
				}
			}
			return ms.ToArray();
		}
	}
}
