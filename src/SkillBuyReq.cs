[System.Serializable]
public class SkillBuyReq
{
	public int pid;				// 플레이어 pid
	public int id;
	/// <summary>
	/// cnt is sent alongside id as the quantity field.
	/// </summary>
	public int cnt;
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	    
}
