/// <summary>
/// Reply to assigning a skill to a slot, shaped like SkillRemoveAns: the slot index plus the
/// resulting four skill slots.
/// </summary>
[System.Serializable]
public class SkillSetAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public Info info;
		public int index;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;
	}
	
	[System.Serializable]
	public class Info
	{
		public int skill1;
		public int skill2;
		public int skill3;
		public int skill4;
	}
}
