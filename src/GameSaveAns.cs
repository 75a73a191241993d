// game.save answer
[System.Serializable]
public class GameSaveAns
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
		/// isScore is an int, not a bool; any key the server omits stays 0 after JsonUtility parses
		/// the answer.
		/// </summary>
		public int isScore;
		/// <summary>
		/// mapData and mapDataNext use LoginResult.Info.MapDataList, the row type of the login
		/// answer's map data.
		/// </summary>
		public LoginResult.Info.MapDataList mapData;
		public int isNextStageOpen;
		public LoginResult.Info.MapDataList mapDataNext;
		public int collectId;
		public LoginResult.CharacterList[] characterList;
		public LoginResult.TableList.ListItemCharacter[] list_item_character;
		public LoginResult.TableList.ListItemCollectRobot[] list_item_collectRobot;
		public LoginResult.SnsRanking snsRanking;
		public int exp;
		public int coinCharacter;
		public int coinClear;
		public int coinCollect;
		public int levelUp;
		public int coupon;
		public int score;
		public int star;
		public int coin;
		/// <summary>
		/// stageClear lists pairs of a type string and a count.
		/// </summary>
		public StageClear[] stageClear;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			/// <summary>
			/// skill and collect are int arrays, unlike the string skill sent in the request.
			/// </summary>
			public int[] skill;
			public int[] collect;
			public int challengeLevel;
			public int coin;
		}

		[System.Serializable]
		public class StageClear
		{
			public string type;
			public int cnt;
		}
	}
}
