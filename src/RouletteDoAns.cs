/// <summary>
/// Reply to a roulette spin. Result carries the winners, the remaining spins, the roulette number
/// and its id/type/count entries, an Info with the gift-message count and mainCoupon, and a
/// separate special count, message and close date.
/// </summary>
[System.Serializable]
public class RouletteDoAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public string[] winnerList;
		public int remainCnt;
		public int rouletteNum;
		public Roulette[] roulette;
		public Info info;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string msgSpecial;
		public int remainCntSpecial;
		public int closedateSpecial;
		public string title;
		
		[System.Serializable]
		public class Roulette
		{
			public int id;
			public string type;
			public int cnt;
		}
		
		[System.Serializable]
		public class Info
		{
			public int gift_msg_cnt;
			public int mainCoupon;
		}
	}
}
