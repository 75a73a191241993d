/// <summary>
/// Roulette spin request with two integer options, isIgnore and isUnityAdsView.
/// </summary>
[System.Serializable]
public class RouletteDoReq {
	public string method;
	public string zone;
	public string auth;
	public int pid;
	public int isIgnore;
	public int isUnityAdsView;
}
