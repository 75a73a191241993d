// game.start answer
[System.Serializable]
public class GameStartAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Info info;
		public CollectSkillEffectArray collectSkillEffect;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int hp;
			public int currentLevel;
			public int hpRefillTimeLeft;
		}

		/// <summary>
		/// The same effect table as LoginResult.Info.CollectSkillEffectArray; the caller copies it
		/// field by field into the login answer.
		/// </summary>
		[System.Serializable]
		public class CollectSkillEffectArray : LoginResult.Info.CollectSkillEffectArray
		{
		}
	}
}
