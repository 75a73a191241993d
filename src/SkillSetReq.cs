[System.Serializable]
public class SkillSetReq
{
	public int pid;				// 플레이어 pid
	/// <summary>
	/// id picks the skill and index picks the slot; remove sends index only.
	/// </summary>
	public int id;
	public int index;
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	
}
