// friend.msg.list answer (kept in CGamePlayerMgr.mFriendMsgListAns)
[System.Serializable]
public class FriendMsgListAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		/// <summary>
		/// friend.msg.del answers send a replacement for this array with the same row type.
		/// </summary>
		public MsgList[] msgList;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int msgCnt;
		}

		[System.Serializable]
		public class MsgList
		{
			public int id;
			public string msg;
			/// <summary>
			/// closedate is an int, as in gift.msg.list rows, where it counts seconds.
			/// </summary>
			public int closedate;
		}
	}
}
