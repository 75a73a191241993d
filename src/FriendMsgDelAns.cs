// friend.msg.del / friend.msg.del.all answer
[System.Serializable]
public class FriendMsgDelAns
{
	/// <summary>
	/// Status "ok" marks success; auth carries the following token, as notice.list.video's answer
	/// does when it is copied back.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// info has the same single msgCnt field as friend.msg.list's info.
		/// </summary>
		public Info info;
		public FriendMsgListAns.Result.MsgList[] msgList;	// replaces mFriendMsgListAns.result.msgList
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int msgCnt;
		}
	}
}
