// get.url.asset request
[System.Serializable]
public class GetUrlAssetReq
{
	/// <summary>
	/// Only method and version are sent; there is no pid, zone or auth.
	/// </summary>
	public string method;
	public string version;
}
