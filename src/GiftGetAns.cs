// gift.get / gift.get.all answer
[System.Serializable]
public class GiftGetAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// info.gift_msg_cnt sits in the same place as in gift.msg.list's info.
		/// </summary>
		public Info info;
		public GiftMsgListAns.Result.ReceiveBonusList[] receiveBonusList;	// replaces mGiftMsgListAns.result.receiveBonusList
		public LoginResult.CharacterList[] characterList;
		/// <summary>
		/// isCharacter through isCashPoint are ints; info holds the matching hp, coin, cashPoint,
		/// skill and mainCoupon values.
		/// </summary>
		public int isCharacter;
		public int isCoupon;
		public int isSkill;
		public int isHp;
		public int isCoin;
		public int isCashPoint;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int gift_msg_cnt;
			public int mainCoupon;
			public int[] skill;
			public int hp;
			/// <summary>
			/// hp comes with hpRefillTimeLeft, as in game.start's info.
			/// </summary>
			public int hpRefillTimeLeft;
			public int coin;
			public int cashPoint;
		}
	}
}
