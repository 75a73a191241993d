// gift.msg.cnt answer
[System.Serializable]
public class GiftMsgCntAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			/// <summary>
			/// gift_msg_cnt and msgCnt are the counts that gift.msg.list and friend.msg.list also
			/// return in their info.
			/// </summary>
			public int gift_msg_cnt;
			public int msgCnt;
			/// <summary>
			/// The isNewMission fields are ints.
			/// </summary>
			public int isNewMissionDay;
			public int isNewMissionWeek;
			public int isNewMissionEvent;
		}
	}
}
