// game.save request (sent AES-encrypted; the plain JSON is kept in PlayerPrefs "SaveData" and read back)
[System.Serializable]
public class GameSaveReq
{
	/// <summary>
	/// No caller sets method, so requests rely on this initializer.
	/// </summary>
	public string method = "game.save";
	public string zone;
	public int pid;
	public string auth;
	public int stage;
	public int isClear;
	public string skill;
	public int coupon;
	public float score;
	public string fids;
}
