// game.save.event / game.save.event.time answer
[System.Serializable]
public class GameSaveEventAns
{
	/// <summary>
	/// Unlike game.save's answer, this one has no auth field, so JsonUtility drops any auth key
	/// that is sent.
	/// </summary>
	public string status;
	public string reason;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public Info info;
		/// <summary>
		/// rank is an extra int; there is no mapData, stageClear or snsRanking as in game.save.
		/// </summary>
		public int rank;
		public int score;
		public int isScore;
		public int star;
		public int coin;
		public int coupon;
		public int exp;
		public int levelUp;
		public int coinCharacter;
		public int coinCollect;
		public LoginResult.CharacterList[] characterList;
		public LoginResult.TableList.ListItemCharacter[] list_item_character;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int coin;
		}
	}
}
