// user.login answer (kept in CGamePlayerMgr.mLoginAns)
[System.Serializable]
public class LoginAns
{
	public string status;
	public string reason;
	public LoginResult result;
	public string auth;
}
