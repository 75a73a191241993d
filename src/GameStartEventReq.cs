// game.start.event / game.start.event.time request
[System.Serializable]
public class GameStartEventReq
{
	/// <summary>
	/// There is no stage field, unlike game.start's request, which sends stage.
	/// </summary>
	public int pid;
	public string method;
	public string zone;
	public string auth;
}
