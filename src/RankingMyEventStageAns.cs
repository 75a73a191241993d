/// <summary>
/// Reply to an event-stage ranking request, shaped like RankBattleStageAns but without the grade
/// and isDralelor fields. Result pairs the leaderboard with the player's own entries.
/// </summary>
[System.Serializable]
public class RankingMyEventStageAns
{
	public string status;			//"ok"
	public string elapsed;		
	public string reason;
	public Result result;
	public string auth;
	
	[System.Serializable]
	public class Result
	{
		public RankingList[] rankingList;
		public My[] my;
	}
	
	[System.Serializable]
	public class RankingList
	{
		public int rank;
		public int selectedCharacterId;
		public string nickName;
		public string score;	// 점수: 숫자 또는 시간: "분:초:밀리초"
	}
	
	[System.Serializable]
	public class My
	{
		public int rank;

		public int selectedCharacterId;
		public string nickName;
		public string score;		// 점수: 숫자 또는 시간: "분:초:밀리초"
	}
}
