/// <summary>
/// Reply to saving a ranked game. Result reports the mode, item, score, rank and grade with their
/// changes, a win value, and the isCoin and isCashPoint flags.
/// </summary>
[System.Serializable]
public class RankGameSaveAns
{
	public string status;
	public string reason;
	public string auth;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public int gameMode;
		public string item;
		public int isCoin;
		public int isCashPoint;
		public int scoreChange;
		public int score;
		public int rank;
		public int grade;
		public int gradeChange;
		public int win;

		[System.Serializable]
		public class Info
		{
			public int coin;
			public int cashPoint;
			public int cashPointFree;
		}
	}
}
