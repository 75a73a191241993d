// mission.day request
[System.Serializable]
public class DailyMissionListReq
{
	/// <summary>
	/// Only the identity fields go with this request.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
