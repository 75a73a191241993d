/// <summary>
/// Reply for the player's ranking. Result holds the leaderboard and an array of the player's own
/// entries, and both nested types carry rank and score as strings.
/// </summary>
[System.Serializable]
public class RankingMyAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public RankingList[] rankingList;
		public My[] my;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;
		
		
		[System.Serializable]
		public class RankingList
		{
			public string rank;
			public int selectedCharacterId;
			public string score;

			public string nickName;
		}
		
		[System.Serializable]
		public class My
		{
			public string rank;
			public int selectedCharacterId;
			public string score;

			public string nickName;
		}
		
	}
}
