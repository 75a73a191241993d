// character.set2 answer
[System.Serializable]
public class CharacterSet2Ans
{
	/// <summary>
	/// The field names are the answer's JSON keys.
	/// </summary>
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;

		[System.Serializable]
		public class Info
		{
			/// <summary>
			/// The character now selected.
			/// </summary>
			public int selectedCharacterId;
		}
	}
}
