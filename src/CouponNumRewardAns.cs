// couponNum.reward answer
[System.Serializable]
public class CouponNumRewardAns
{
	/// <summary>
	/// The field names are the answer's JSON keys.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			/// <summary>
			/// The gift message count after the reward.
			/// </summary>
			public int gift_msg_cnt;
		}
	}
}
