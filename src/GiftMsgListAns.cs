// gift.msg.list answer (kept in CGamePlayerMgr.mGiftMsgListAns)
[System.Serializable]
public class GiftMsgListAns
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
		/// receiveBonusList is the array that gift.get answers replace with their own copy.
		/// </summary>
		public ReceiveBonusList[] receiveBonusList;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			/// <summary>
			/// gift_msg_cnt sits in info, apart from the length of receiveBonusList.
			/// </summary>
			public int gift_msg_cnt;
		}

		[System.Serializable]
		public class ReceiveBonusList
		{
			public int id;
			public string title;
			public int closedate;	// seconds
			/// <summary>
			/// itemId and gift_txt are ints; gift, title and explain are strings.
			/// </summary>
			public int itemId;
			public string gift;
			public int gift_txt;
			public string explain;
		}
	}
}
