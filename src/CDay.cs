/*
 * One day cell of the daily check list: day number, reward sprite and name, and a check icon or an
 * unchecked overlay chosen by the bonus entry's isDayCk flag. Its Animator starts disabled, and
 * OpenAni switches it on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CDay : MonoBehaviour {

    public Text mpDayNum;
    public Image mpDayRewardImg;
    public Text mpDayRewardName;


    public CDayCheckIcon mpDayCheckIcon;
    public GameObject unCheckObj;

    public Animator mpAnimator;

    public void Create()
    {

        mpDayCheckIcon = gameObject.GetComponentInChildren<CDayCheckIcon>();
        // Turning the icon on and then off leaves it hidden whatever its earlier state.
        mpDayCheckIcon.gameObject.SetActive(true);
        mpDayCheckIcon.gameObject.SetActive(false);
        mpAnimator = gameObject.GetComponent<Animator>();
        // The animator starts disabled, so cells stay still until OpenAni.
        if (this.mpAnimator != null)
        {
            CloseAni();
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }


    public void Close()
    {
        gameObject.SetActive(false);
    }


    public void OpenAni()
    {
        if (this.mpAnimator != null)
        {
            this.mpAnimator.enabled = true;
        }
    }

    public void CloseAni()
    {
        if (this.mpAnimator != null)
        {
            this.mpAnimator.enabled = false;
        }
    }

    public void SetDailyCheckContent(LoginResult.LoginBonus.BonusList tpBonusList)
    {
        // Create runs first so the icon and animator references exist before they are used below.
        Create();
        mpDayNum.text = tpBonusList.id.ToString();
		SetDailyRewardImg(tpBonusList.giftType);

        int check = tpBonusList.isDayCk;

        // An isDayCk of 1 shows the check icon and hides the unchecked overlay; any other value
        // does the reverse.
        if (check == 1)
        {
            unCheckObj.SetActive(false);
            mpDayCheckIcon.Open();
        }
        else
        {
            unCheckObj.SetActive(true);
            mpDayCheckIcon.Close();
        }

        mpDayRewardName.text = tpBonusList.giftName;
    }

	private void SetDailyRewardImg(string str)
	{
		// An empty gift type falls back to gt_gift, which loads Images/Daily/new/gt_gift.
		if (str == string.Empty)
			str = "gt_gift";

		StringBuilder tpStr = new StringBuilder();

		tpStr.Append("Images/Daily/new/");
		tpStr.Append(str);

		mpDayRewardImg.sprite = Resources.Load<Sprite>(tpStr.ToString());
		mpDayRewardImg.SetNativeSize();
		tpStr = null;
	}
}
