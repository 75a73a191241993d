// event.get.stageNet answer (kept in CGamePlayerMgr.mEventGetStageNetworkAns)
[System.Serializable]
public class EventGetStageNetworkAns
{
	/// <summary>
	/// There is no reason or auth field, so JsonUtility drops those keys if the server sends them.
	/// </summary>
	public string status;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public EventStage eventStage;
		public int myGrade;
		public int myRank;
		public string myScore;

		[System.Serializable]
		public class EventStage
		{
			public int id;
			public int stage;
			/// <summary>
			/// type is the battle's real mission kind; GribManager copies it into battleIngameType
			/// while missionType becomes 5 or 6.
			/// </summary>
			public int type;
			public int time;
			public int hp;
			public int cnt;
			public int gravity;
			public int blockType;
			public string skill;
			public int moveBonus;
			public int timeBonus;
			public int timer;
			public string endTime;
			public string linkDetail;
		}
	}
}
