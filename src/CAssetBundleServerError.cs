using UnityEngine;

/// <summary>
/// Shown by SplashLoadingScene when the manifest download fails or a bundle download makes no
/// progress (CheckTimeOut). Retry lets the splash start that download again; exit quits.
/// </summary>
public class CAssetBundleServerError : CMold {

	SplashLoadingScene mpSplashLoadingScene;

	public void SetSplashLoadingScene(SplashLoadingScene tpSplashLoadingScene)
	{
		mpSplashLoadingScene = tpSplashLoadingScene;
	}

	public void OnClickBtn_ReTry()
	{
		// LoadBundle, or CheckTimeOut on its next poll and then DownAssetBundle, restarts the
		// download, clearing the flag again.
		mpSplashLoadingScene.mIsReStart = true;
		Close();
	}

	public void OnClickBtn_Exit()
	{
		Debug.Log("Exit");
		Application.Quit();
	}
}
