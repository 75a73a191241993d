/// <summary>
/// Reply to a push-notification toggle. Besides status, reason and auth, Result.Info.pushState
/// carries the push state the server reports.
/// </summary>
[System.Serializable]
public class PushToggleAns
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
			public int pushState;
		}
	}
}
