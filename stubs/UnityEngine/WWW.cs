// Stand-in for UnityEngine.WWW (Unity engine, legacy web access): a real HTTP GET (or a form POST)
// to the URL redirected to GAME_SERVER (StandIn.Settings.Redirect). The answer becomes visible
// (isDone, text, error, ...) at the start of a frame on the main thread. error is null on success
// and set on a failure or an HTTP status >= 400. LoadFromCacheOrDownload keeps the bundle under
// PLAYER_DATA/bundles (see BundleCache); a cached bundle is read from there and is done at once, a
// downloaded one shows its progress at a frame before it is done.
using System;
using System.IO;
using System.Net.Http;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly string mUrl;
		bool mDone;
		float mProgress;
		byte[] mBytes;
		string mError;
		Texture2D mTexture;
		AssetBundle mBundle;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			mUrl = url;
			string target = Settings.Redirect(url);
			WebFetch.Start(() =>
			{
				if (form == null)
					return new HttpRequestMessage(HttpMethod.Get, target);
				return new HttpRequestMessage(HttpMethod.Post, target) { Content = new FormUrlEncodedContent(form.mFields) };
			}, Finish);
		}

		void Finish(WebFetch.Result r)
		{
			mBytes = r.bytes ?? new byte[0];
			mError = r.error;
			mDone = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, BundleCache.PathFor(url, hash)); }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, BundleCache.PathFor(url, version)); }

		// a bundle: read from the cache file, else downloaded and kept there
		WWW(string url, string cachePath)
		{
			mUrl = url;
			if (File.Exists(cachePath))
			{
				// from the cache it is done at once (the game reads assetBundle without yielding)
				Finish(new WebFetch.Result { bytes = File.ReadAllBytes(cachePath), status = 200 });
				return;
			}
			string target = Settings.Redirect(url);
			WebFetch.Start(() => new HttpRequestMessage(HttpMethod.Get, target), r =>
			{
				if (r.error == null)
				{
					if (AssetBundle.FromBytes(r.bytes) == null)
						r.error = "Failed to decompress data for the AssetBundle '" + url + "'.";
					else
					{
						Directory.CreateDirectory(Path.GetDirectoryName(cachePath));
						File.WriteAllBytes(cachePath, r.bytes);
					}
				}
				Finish(r);
			}, p => mProgress = p);
		}

		public override bool keepWaiting { get { return !mDone; } }

		public string url { get { return mUrl; } }

		public bool isDone { get { return mDone; } }

		public float progress { get { return mDone ? 1f : mProgress; } }

		public string error { get { return mDone ? mError : null; } }

		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }

		public string text { get { return mDone ? WebFetch.Text(mBytes) : ""; } }

		public Texture2D texture
		{
			get
			{
				if (mTexture == null)
				{
					var tex = new Texture2D(2, 2);
					if (!mDone || !tex.LoadImage(mBytes))
						tex = new Texture2D(8, 8);   // Unity's "no image" texture is 8x8
					if (!mDone)
						return tex;
					mTexture = tex;
				}
				return mTexture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (mBundle == null && mDone && mError == null)
					mBundle = AssetBundle.FromBytes(mBytes);
				return mBundle;
			}
		}

		public void Dispose() { }
	}
}
