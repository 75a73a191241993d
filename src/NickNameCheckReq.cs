[System.Serializable]
public class NickNameCheckReq
{	
	/// <summary>
	/// Field names become the JSON keys through JsonUtility, so renaming one changes the request.
	/// </summary>
	public string nickName;		// 닉네임 검사. 
	public string method;		// "user.updateDefine"
}
