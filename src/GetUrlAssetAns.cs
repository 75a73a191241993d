// get.url.asset answer
[System.Serializable]
public class GetUrlAssetAns
{
	/// <summary>
	/// There is no auth field; urlTerms and urlTermsPersonal come with the bundle url.
	/// </summary>
	public string status;
	public string reason;
	public Result result;

	[System.Serializable]
	public class Result
	{
		public string urlAssetBundle;
		public string urlTerms;
		public string urlTermsPersonal;
		public string msg;
		public string title;
	}
}
