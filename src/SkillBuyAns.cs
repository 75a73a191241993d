/// <summary>
/// Reply to buying a skill. Result returns the bought id and itemId, the isCashPoint and isCoin
/// flags, and an Info with the updated cashPoint, coin and skill array.
/// </summary>
[System.Serializable]
public class SkillBuyAns
{
	public string status;				// OK 결과 
	public string reason;
	public Result result;
	public string auth;					// 본인확인
	
	[System.Serializable]
	public class Result
	{
		public Info info;
		public int isCashPoint;
		public int isCoin;
		public int id;
		public int itemId;
		public string msg;					// 결과값이 "fail" 이면 원인 
		public string title;
		
		[System.Serializable]
		public class Info
		{
			public int cashPoint;
			public int coin;
			public int[] skill;
		}
	}
}
