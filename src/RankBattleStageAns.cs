/// <summary>
/// Reply to a battle-stage ranking request. Result pairs the leaderboard with an array of the
/// player's own entries; rank and grade are integers, but score arrives as a string.
/// </summary>
[System.Serializable]
public class RankBattleStageAns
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
		public int isDralelor;
		public string nickName;
		public string score;
		public int grade;
	}
	
	[System.Serializable]
	public class My
	{
		public int rank;
		
		public int selectedCharacterId;
		public string nickName;
		public string score;
		public int grade;
	}
}
