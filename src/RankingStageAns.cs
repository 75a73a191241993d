[System.Serializable]
public class RankingStageAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public string msg;				// 결과값이 "fail" 이면 원인 
		public string title;			// 링크값이 있고, 이쪽에는 팝업창 제목(Title)이 있다. 
		public RankingList[] rankingList;
		
		[System.Serializable]
		public class RankingList
		{
			/// <summary>
			/// rank is an int here, unlike the string rank in RankingMyAns.
			/// </summary>
			public int rank;
			public int selectedCharacterId;
			public string score;
			public string nickName;
			/// <summary>
			/// Each entry carries fid and leftTime, the same pair returned by RankingFidHpSendAns.
			/// </summary>
			public string fid;
			public int leftTime;
		}
	}
}
