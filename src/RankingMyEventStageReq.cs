/// <summary>
/// Request for the player's ranking on the event stage given by eventStageId.
/// </summary>
[System.Serializable]
public class RankingMyEventStageReq {
	public string method;
	public string zone;
	public int pid;
	public string auth;
	public int eventStageId;
}
