[System.Serializable]
public class RankingMySnsReq
{
	public string method;		// rank.top10
	public string zone;					// "kr"
	public int pid;				// 플레이어 pid
	/// <summary>
	/// fids is a single string, not an array.
	/// </summary>
	public string fids;
	public string auth;					// 본인확인	    
}
