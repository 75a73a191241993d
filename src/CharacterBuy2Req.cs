// character.buy2 request
[System.Serializable]
public class CharacterBuy2Req
{
	/// <summary>
	/// The field names become the request's JSON keys.
	/// </summary>
	public int pid;
	public int id;
	public string method;
	public string zone;
	public string auth;
}
