// event.video.reward answer
[System.Serializable]
public class EventVideoRewardAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		/// <summary>
		/// viewResult is a plain int; info holds only mainCoupon, which gift.get's info also
		/// returns.
		/// </summary>
		public int viewResult;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int mainCoupon;
		}
	}
}
