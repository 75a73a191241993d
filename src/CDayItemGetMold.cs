using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// Popup showing the item a login-bonus day gave (prefab Prefabs/PFDayItemGetMold). CDailyCheck
/// instantiates one per reward; closing it destroys the instance.
/// </summary>
public class CDayItemGetMold : CMold {

	public Image mpItemImg;
	public Text mpItemText;

	/// <summary>
	/// Icon by gift type, as the day cells load it (Images/Daily/new/&lt;type&gt;, empty = gt_gift).
	/// </summary>
	public void SetItem(string tGiftType)
	{
		SetItemImg(tGiftType);
		mpItemText.text = string.Empty;
	}

	/// <summary>
	/// tDay is 1-based, like CDailyCheck's day counter.
	/// </summary>
	public void SetItem(int tDay)
	{
		LoginResult.LoginBonus.BonusList tBonus = CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.list[tDay - 1];
		SetItemImg(tBonus.giftType);
		mpItemText.text = tBonus.giftName;
	}

	/// <summary>
	/// Today's reward from the login answer (daily[0]); it opens itself. The last day of the bonus
	/// list has no day cell and gives the special prize whose image is loginBonus.urlPrize.
	/// </summary>
	public void SetCheckItem(string tType, int tCnt, int tThisDay, int tLastDay)
	{
		if (tThisDay == tLastDay)
		{
			CGameClient.GetInst().EventItemImg(CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.urlPrize, this, mpItemImg);
			mpItemText.text = CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.list[tLastDay - 1].giftName;
			SoundController.Sound.DailyCheckSeven();
		}
		else
		{
			SetItemImg(tType);
			mpItemText.text = "x" + tCnt;
		}
		Open();
	}

	private void SetItemImg(string str)
	{
		if (str == string.Empty)
			str = "gt_gift";

		StringBuilder tpStr = new StringBuilder();
		tpStr.Append("Images/Daily/new/");
		tpStr.Append(str);
		mpItemImg.sprite = Resources.Load<Sprite>(tpStr.ToString());
		tpStr = null;
	}

	public void OnClickBtn_Close()
	{
		SoundController.Sound.Click();
		Destroy(gameObject);
	}
}
