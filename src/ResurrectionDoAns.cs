/// <summary>
/// Reply to a resurrection. Result.Info reports the player's cashPoint afterwards, next to the
/// usual message and title.
/// </summary>
[System.Serializable]
public class ResurrectionDoAns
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
		public string title;
		
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
		}
	}
}
