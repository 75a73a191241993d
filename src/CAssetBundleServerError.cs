using UnityEngine;

/// <summary>
/// Shown by SplashLoadingScene.CheckTimeOut when a bundle download makes no progress. Retry lets
/// the splash drop the stalled request and start it again; exit quits.
/// </summary>
public class CAssetBundleServerError : CMold {

	SplashLoadingScene mpSplashLoadingScene;

	public void SetSplashLoadingScene(SplashLoadingScene tpSplashLoadingScene)
	{
		mpSplashLoadingScene = tpSplashLoadingScene;
	}

	public void OnClickBtn_ReTry()
	{
		// CheckTimeOut breaks out on its next poll and DownAssetBundle restarts the download,
		// clearing the flag again.
		mpSplashLoadingScene.mIsReStart = true;
		Close();
	}

	public void OnClickBtn_Exit()
	{
		Debug.Log("Exit");
		Application.Quit();
	}
}
