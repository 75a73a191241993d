[System.Serializable]
public class RankingStageReq
{
	public string method;
	public string zone;					// "kr"
	/// <summary>
	/// -1 is a special value that asks for the whole list; other values are in the 1–130 range.
	/// </summary>
	public int stage;			// -1이면 전체 pid와 contents로 출력, 1~130
	public int pid;				// pid
	public string fids;
	public string auth;					// 본인확인	
}
