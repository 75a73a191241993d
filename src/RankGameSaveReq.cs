/// <summary>
/// Saves a ranked game, sending the mission type, both sides' health and a version string.
/// </summary>
[System.Serializable]
public class RankGameSaveReq
{
	public int pid;				// 플레이어 pid
	public string method;
	public string zone;					// "kr"
	public string auth;					// 본인확인
	public int missionType;
	public int health;
	public int healthOther;
	public string version;
}
