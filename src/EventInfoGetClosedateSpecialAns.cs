// event.info.get.closedateSpecial answer
[System.Serializable]
public class EventInfoGetClosedateSpecialAns
{
	public string status;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public float closedateSpecial;	// read as (int)closedateSpecial
	}
}
