// event.info.get answer
[System.Serializable]
public class EventInfoGetAns
{
	public string status;
	public string reason;
	public Result result;
	public string auth;

	[System.Serializable]
	public class Result
	{
		public RouletteList[] rouletteList;
		public RouletteList[] rouletteListRandom;
		public int winnerRateSum;
		public string msg;
		public string title;
	}

	/// <summary>
	/// A roulette slot as in roulette.do, plus its image, winner flag and special text.
	/// </summary>
	[System.Serializable]
	public class RouletteList : RouletteDoAns.Result.Roulette
	{
		public string imgUrlRoulette;
		public string msgSpecial;
		public int isWinner;
	}
}
