using UnityEngine;

/// <summary>
/// "Download required" notice on the splash screen. The splash opens it when some bundle is not
/// cached and holds every download in chkDown until the player confirms here.
/// </summary>
public class CAssetBundlePanel : CMold {

	SplashLoadingScene mpSplashLoadingScene;

	public void SetSplashLoadingScene(SplashLoadingScene tpSplashLoadingScene)
	{
		mpSplashLoadingScene = tpSplashLoadingScene;
	}

	// 다운로드 확인
	public void OnClickBtn_Ok()
	{
		mpSplashLoadingScene.mIsDownOk = true;
		Close();
	}

	// 다운로드 거부 : 번들 없이는 진행할 수 없으므로 종료
	public void OnClickBtn_Exit()
	{
		Debug.Log("Exit");
		Application.Quit();
	}
}
