/// <summary>
/// Request body for an offer-wall reward claim: the player, zone and auth, plus the campaign key,
/// reward key and quantity as strings.
/// </summary>
[System.Serializable]
public class OfferWallRewardReq
{
	public int pid;				// 플레이어 pid
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	
	public string campaignKey;
	public string rewardKey;
	public string quantity;
}
