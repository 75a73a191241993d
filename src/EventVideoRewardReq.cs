// event.video.reward request
[System.Serializable]
public class EventVideoRewardReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	public string eventId;	// NoticeListVideoAns eventIdSpecial
	public int isUnityAdsView;	// 1 after a Unity Ads view
}
