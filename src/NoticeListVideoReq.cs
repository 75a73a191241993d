[System.Serializable]
public class NoticeListVideoReq
{
	/// <summary>
	/// This carries only identity, zone, method and auth; the answer fills NoticeListVideoAns.
	/// </summary>
	public int pid;				// 플레이어 pid
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인	    	
}
