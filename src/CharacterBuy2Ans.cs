// character.buy2 answer
[System.Serializable]
public class CharacterBuy2Ans
{
	/// <summary>
	/// The field names are the answer's JSON keys, so renaming one stops that key from being read.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		public CharacterInfo characterInfo;
		/// <summary>
		/// The rows have the same shape as the login answer's character list.
		/// </summary>
		public LoginResult.CharacterList[] characterList;
		/// <summary>
		/// These flags are ints, not bools.
		/// </summary>
		public int isCashPoint;
		public int isCoin;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int cashPoint;
			public int coin;
			public int[] skill;
		}

		[System.Serializable]
		public class CharacterInfo
		{
			public int kindId;
		}
	}
}
