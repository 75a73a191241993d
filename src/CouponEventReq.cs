// event.do / event.do.special request
[System.Serializable]
public class CouponEventReq
{
	public int pid;
	public string method;
	public string zone;
	public string auth;
	/// <summary>
	/// The contact details go with the request as plain fields.
	/// </summary>
	public string email;
	public string phone;
}
