using Xunit;

namespace GameTests
{
	using Player = UnityEngine.StandIn.Player;

	/// <summary>
	/// The start: Splash fetches the API address and the bundles from the server, the
	/// stage maps load into CBundleDataMgr, and Login opens.
	/// </summary>
	public class StartTests
	{
		const float MaxSeconds = 120f;

		/// <summary>
		/// Runs the start until Login, confirming the download when the bundles are not cached yet,
		/// as a user does on the download panel.
		/// </summary>
		static void RunToLogin(GameHost host, bool expectDownload)
		{
			host.Start();
			bool asked = Player.RunUntil(() => Player.ActiveScenes.Contains("Login") || DownloadAsked(), MaxSeconds);
			Assert.True(asked, "neither Login nor the download panel came up:\n" + host.Show());
			Assert.Equal(expectDownload, DownloadAsked());
			if (expectDownload)
			{
				Player.Click("CAssetBundlePanel.OnClickBtn_Ok");
			}
			Assert.True(host.RunUntilScene("Login", MaxSeconds), "Login did not open:\n" + host.Show());
		}

		static bool DownloadAsked()
		{
			CAssetBundlePanel panel = UnityEngine.Object.FindObjectOfType<CAssetBundlePanel>();
			return panel != null && panel.gameObject.activeInHierarchy;
		}

		static void AssertMapsLoaded()
		{
			var maps = CBundleDataMgr.GetInst().mMapTextList;
			Assert.Equal(504, maps.Count);
			Assert.NotNull(maps[0]);
			Assert.False(string.IsNullOrWhiteSpace(maps[0].text), "map 1 is empty");
			Assert.Contains("Login", Player.ActiveScenes);
			Assert.DoesNotContain("Splash", Player.ActiveScenes);
		}

		[Fact]
		public void FirstStartDownloadsTheMapsAndOpensLogin()
		{
			using (GameHost host = new GameHost())
			{
				RunToLogin(host, true);
				AssertMapsLoaded();
			}
		}

		[Fact]
		public void SecondStartFindsTheBundlesCachedAndOpensLogin()
		{
			using (GameHost first = new GameHost())
			{
				RunToLogin(first, true);
				string url = first.Server.Url;
				first.Stop();
				// The same server address: the cache is kept by bundle URL and hash.
				using (GameHost second = new GameHost(first.DataDir, url))
				{
					RunToLogin(second, false);
					AssertMapsLoaded();
				}
			}
		}
	}
}
