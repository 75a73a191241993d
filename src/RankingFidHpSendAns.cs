[System.Serializable]
public class RankingFidHpSendAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;					// 본인확인

	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// fid is a string here, while pid values elsewhere are ints.
		/// </summary>
		public string fid;	// 체온.
		public int leftTime;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;
	}
}
