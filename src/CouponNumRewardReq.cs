// couponNum.reward request
[System.Serializable]
public class CouponNumRewardReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	/// <summary>
	/// The coupon number as the player typed it.
	/// </summary>
	public string couponNum;
}
