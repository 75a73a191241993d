// user.join answer; its result becomes mLoginAns.result
[System.Serializable]
public class JoinAns
{
	public string status;
	public string reason;
	public LoginResult result;
	public string auth;
}
