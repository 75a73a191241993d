// game.save.event / game.save.event.time request (sent AES-encrypted)
[System.Serializable]
public class GameSaveEventReq
{
	/// <summary>
	/// There is no stage or fids field, unlike game.save's request; it adds move, touch and left
	/// counts.
	/// </summary>
	public string method;
	public string zone;
	public int pid;
	public string auth;
	public int isClear;
	public string skill;
	public int coupon;
	public float score;
	public int moveCnt;
	public int touchCnt;
	public int leftMove;
	public int leftTime;
	public float b;
	public string sArray;
}
