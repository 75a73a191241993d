// event.get.stage request
[System.Serializable]
public class EventGetStageReq
{
	/// <summary>
	/// Holds only pid, method, zone and auth; it names no stage.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
