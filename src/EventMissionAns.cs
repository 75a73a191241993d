// mission.event answer
[System.Serializable]
public class EventMissionAns
{
	public string status;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public EventMissionList[] list;
		public Info info;

		[System.Serializable]
		public class Info
		{
			public int isNewMissionEvent;
		}
	}

	/// <summary>
	/// A weekly mission row plus txtPrize and linkScene.
	/// </summary>
	[System.Serializable]
	public class EventMissionList : WeeklyMissionAns.WeeklyMissionList
	{
		public string txtPrize;
		public string linkScene;
	}
}
