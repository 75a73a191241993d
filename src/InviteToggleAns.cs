// network.toggle answer
[System.Serializable]
public class InviteToggleAns
{
	public string status;
	public string reason;
	public Result result;

	[System.Serializable]
	public class Result
	{
		/// <summary>
		/// Info is nested two levels deep, so the JSON must hold result.info.isOffline for this to
		/// be set.
		/// </summary>
		public Info info;
		public string msg;
		public string title;

		[System.Serializable]
		public class Info
		{
			public int isOffline;
		}
	}
}
