[System.Serializable]
public class RankingMySnsAns {
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// Shares the LoginResult.SnsRanking shape, so changing that type changes what this answer
		/// reads.
		/// </summary>
		public LoginResult.SnsRanking snsRanking;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;				// 팝업창 제목	
	}
}
