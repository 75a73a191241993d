// event.get answer (kept in CGamePlayerMgr.mEventDataAns)
[System.Serializable]
public class EventDataAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public int no_data;
		public string phone;
		public string email;
		public int closedate;	// seconds left, counted down by the client
		public int closedateSpecial;
		public int remainCnt;
		public int remainCntSpecial;
		public int isSpecialCouponEvent;
		public string msg;
		public string title;
	}
}
