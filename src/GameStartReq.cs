// game.start request
[System.Serializable]
public class GameStartReq
{
	/// <summary>
	/// No caller sets method, so requests rely on this initializer.
	/// </summary>
	public string method = "game.start";
	public int pid;
	public int stage;
	public string zone;
	public string auth;
}
