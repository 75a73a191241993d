[System.Serializable]
public class RankingMyReq
{
	/// <summary>
	/// This has only identity fields; it has no stage or fids.
	/// </summary>
	public string method;		// rank.top10
	public string zone;					// "kr"
	public string auth;					// 본인확인	
	public int pid;				// 플레이어 pid
}
