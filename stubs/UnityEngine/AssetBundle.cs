// Stand-in for UnityEngine.AssetBundle (Unity engine). A bundle is a zip file; each entry is one asset
// named <assetName><ext>: .txt a TextAsset, .prefab a prefab in the stand-in's text format (a
// GameObject template), .png a Texture2D or Sprite; the platform manifest bundle holds
// AssetBundleManifest.json ({"bundles": {"name": "<hash hex>", ...}}). An asset is found by its name
// without extension, ignoring case; loaded assets are kept, so a name gives the same object each time.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> mEntries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly Dictionary<string, Object> mLoaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		// null when the bytes are not a bundle
		internal static AssetBundle FromBytes(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 4)
				return null;
			try
			{
				var b = new AssetBundle();
				using (var zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry e in zip.Entries)
					{
						if (e.FullName.EndsWith("/"))
							continue;
						using (var s = e.Open())
						using (var ms = new MemoryStream())
						{
							s.CopyTo(ms);
							b.mEntries[e.FullName] = ms.ToArray();
						}
					}
				}
				return b;
			}
			catch (InvalidDataException)
			{
				return null;
			}
		}

		public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

		public Object LoadAsset(string name, Type type)
		{
			string entry = Find(name);
			if (entry == null)
				return null;
			Object asset;
			string key = type == typeof(Sprite) ? entry + "|Sprite" : entry;
			if (!mLoaded.TryGetValue(key, out asset))
			{
				asset = Make(entry, type);
				mLoaded[key] = asset;
			}
			if (asset is GameObject && typeof(Component).IsAssignableFrom(type))
				return ((GameObject)asset).GetComponent(type);
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			return new AssetBundleRequest(LoadAsset(name, type));
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			mDestroyed = true;	// as in Unity, an unloaded bundle is gone: it compares equal to null
			mEntries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
			mLoaded.Clear();
		}

		string Find(string name)
		{
			string want = Path.GetFileNameWithoutExtension(name ?? "");
			foreach (string e in mEntries.Keys)
			{
				if (string.Equals(e, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileNameWithoutExtension(e), want, StringComparison.OrdinalIgnoreCase))
					return e;
			}
			return null;
		}

		Object Make(string entry, Type type)
		{
			byte[] data = mEntries[entry];
			string ext = Path.GetExtension(entry).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(entry);
			Object asset = null;
			if (ext == ".json" && name == "AssetBundleManifest")
				asset = AssetBundleManifest.Parse(WebFetch.Text(data));
			else if (ext == ".txt")
				asset = new TextAsset(data);
			else if (ext == ".prefab")
				return Prefabs.Parse(WebFetch.Text(data), name);
			else if (ext == ".png")
			{
				var tex = new Texture2D(2, 2);
				tex.LoadImage(data);
				tex.name = name;
				asset = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
			}
			if (asset != null)
				asset.name = name;
			return asset;
		}
	}
}
