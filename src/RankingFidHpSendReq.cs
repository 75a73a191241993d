[System.Serializable]
public class RankingFidHpSendReq
{
	public string method;		// rank.fid.hp.send
	public string zone;					// "kr"
	public string auth;					// 본인확인	    
	public int pid;				// 플레이어 pid
	/// <summary>
	/// fid is a string while pid is an int, so the two are written differently in the JSON.
	/// </summary>
	public string fid;					// 체험단할 pid
}
