// mission.day answer
[System.Serializable]
public class DailyMissionAns
{
	public string status;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public Main main;
		public DailyMissionList[] list;
		public Info info;
		public int isPhone;

		/// <summary>
		/// The same main mission as the weekly one.
		/// </summary>
		[System.Serializable]
		public class Main : WeeklyMissionAns.WeeklyMissionMain
		{
		}

		[System.Serializable]
		public class Info
		{
			public int isNewMissionDay;
		}
	}

	/// <summary>
	/// The same mission row as the weekly list's.
	/// </summary>
	[System.Serializable]
	public class DailyMissionList : WeeklyMissionAns.WeeklyMissionList
	{
	}
}
