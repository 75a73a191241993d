// event.get.stage answer (kept in CGamePlayerMgr.mEventGetStageAns)
[System.Serializable]
public class EventGetStageAns
{
	/// <summary>
	/// Only status "ok" marks success; otherwise reason, result.title and result.msg describe the
	/// failure, as with notice.list.video.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public EventStage eventStage;
		public int myRank;
		public int myScore;
		public int myRankTime;
		/// <summary>
		/// myScoreTime is a string, unlike the int myRankTime and myScore.
		/// </summary>
		public string myScoreTime;
		public string msg;
		public string title;

		[System.Serializable]
		public class EventStage
		{
			public int id;
			public int stage;
			public string beginTime;
			public string endTime;
			public int closedate;
			public string link;
			public string linkDetail;
			public string urlPrize;
			/// <summary>
			/// skill is a single string here, not an int array as in game.save's info.
			/// </summary>
			public string skill;
			public int moveBonus;
			public int timeBonus;
		}
	}
}
