/// <summary>
/// Reply to starting a ranked game. Result.Info returns the player's hp and hpRefillTimeLeft after
/// the start.
/// </summary>
[System.Serializable]
public class RankGameStartAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public Info info;
		public string msg;					// 결과값이 "fail" 이면 원인 
		
		[System.Serializable]
		public class Info
		{
			public int hpRefillTimeLeft;
			public int hp;
		}
	}
}
