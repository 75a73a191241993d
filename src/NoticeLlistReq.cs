[System.Serializable]
public class NoticeLlistReq
{
	/// <summary>
	/// This has the same four fields as NoticeListVideoReq; the two differ only in the answer type
	/// used.
	/// </summary>
	public int pid;				// 플레이어 pid
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	    	
}
