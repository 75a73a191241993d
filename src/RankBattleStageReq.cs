/// <summary>
/// Request for a battle-stage ranking, keyed by eventStageId and missionType.
/// </summary>
[System.Serializable]
public class RankBattleStageReq {
	public string method;
	public string zone;
	public int pid;
	public string auth;
	public int eventStageId;
	public int missionType;		// 0: 기록 1 : 점수
}
