/// <summary>
/// Resurrection request carrying only the player, method, zone and auth.
/// </summary>
[System.Serializable]
public class ResurrectionDoReq
{

	public int pid;
	public string method;
	public string zone;
	public string auth;
}
