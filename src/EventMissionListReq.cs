// mission.event request
[System.Serializable]
public class EventMissionListReq
{
	/// <summary>
	/// Its answer also reports isNewMissionEvent, which gift.msg.cnt's info carries as well.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
