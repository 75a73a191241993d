// event.do / event.do.special answer
[System.Serializable]
public class CouponEventAns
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
			/// The coupon count after the event.
			/// </summary>
			public int mainCoupon;
		}
	}
}
