// character.buy answer (only CErrorMsgMold.SetErrorMsgCharBuy names it)
[System.Serializable]
public class CharacterBuyAns
{
	[System.Serializable]
	public class Result
	{
		public string msg;
		public string title;
	}
}
