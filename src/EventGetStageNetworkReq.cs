// event.get.stageNet request
[System.Serializable]
public class EventGetStageNetworkReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	public string missionType;	// set with missionType.ToString()
}
