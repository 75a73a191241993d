[System.Serializable]
public class SkillRemoveReq
{
	public int pid;				// 플레이어 pid
	/// <summary>
	/// index alone identifies what to remove; no skill id is sent.
	/// </summary>
	public int index;
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	    
}
