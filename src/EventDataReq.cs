// event.get request
[System.Serializable]
public class EventDataReq
{
	/// <summary>
	/// JsonUtility writes each public field under its own name, so these names must match the
	/// server's keys.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
