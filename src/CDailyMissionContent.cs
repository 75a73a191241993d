/*
 * Fills one daily or weekly mission row: progress text and slider, new badge, clear marks, gift
 * name and gift sprite. The two SetMissionContent overloads apply the same steps to the daily and
 * weekly list types. Both end in SetGiftImg.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CDailyMissionContent : MonoBehaviour {

    public Image mpMissionImg;
    public Text missionTitle;
    public Text missioncnt;  
    public Text T_giftName;

  
    public GameObject mpMissionRewardCheck;
    public GameObject mpMissionClear;

    public Slider mpSlider;

	public GameObject mpIsNew;

    
    public void SetMissionContent(DailyMissionAns.DailyMissionList tpMissionList)
    {
        int  _cnt=tpMissionList.cnt;
        int _cntTot = tpMissionList.cntTot;
        StringBuilder AddText = new StringBuilder();

		// The new badge shows only when isNew equals 1.
		if (tpMissionList.isNew == 1)
			mpIsNew.SetActive (true);
		else
			mpIsNew.SetActive (false);
		
        // A mission counts as cleared once cnt reaches cntTot, e.g. 3 of 3 or 4 of 3, and that
        // shows both the reward check and the clear mark.
        if (_cnt >= _cntTot)
        {
            mpMissionRewardCheck.SetActive(true);
            mpMissionClear.SetActive(true);
        }
        else
        {
            mpMissionRewardCheck.SetActive(false);
            mpMissionClear.SetActive(false);
        }

        // Setting maxValue before value keeps the new value from being clamped to an older
        // maximum; for example, a slider with max 1 would otherwise hold a count of 5 at 1.
        mpSlider.maxValue = _cntTot;
        mpSlider.value = _cnt;

        // Progress reads as cnt/cntTot, e.g. 2/5.
        AddText.Append(tpMissionList.cnt.ToString());
        AddText.Append("/");
        AddText.Append(tpMissionList.cntTot.ToString());
        missionTitle.text = tpMissionList.desc;

        T_giftName.text = tpMissionList.giftName;

        missioncnt.text = AddText.ToString();
		SetGiftImg (tpMissionList.giftType , tpMissionList.giftCnt);

    }

    public void SetMissionContent(WeeklyMissionAns.WeeklyMissionList tpMissionList)
    {

		int  _cnt=tpMissionList.cnt;
		int _cntTot = tpMissionList.cntTot;
		StringBuilder AddText = new StringBuilder();

		if (tpMissionList.isNew == 1)
			mpIsNew.SetActive (true);
		else
			mpIsNew.SetActive (false);

		if (_cnt >= _cntTot)
		{
			mpMissionRewardCheck.SetActive(true);
			mpMissionClear.SetActive(true);
		}
		else
		{
			mpMissionRewardCheck.SetActive(false);
			mpMissionClear.SetActive(false);
		}

		mpSlider.maxValue = _cntTot;
		mpSlider.value = _cnt;

		  AddText.Append(tpMissionList.cnt.ToString());
		  AddText.Append("/");
		  AddText.Append(tpMissionList.cntTot.ToString());
		  missionTitle.text = tpMissionList.desc;

		  T_giftName.text = tpMissionList.giftName;

		  missioncnt.text = AddText.ToString();
		  SetGiftImg (tpMissionList.giftType , tpMissionList.giftCnt);
    }

    private void SetGiftImg(string str, int amount)
    {
		StringBuilder tpStr = new StringBuilder();

		// The sprite path is the gift type appended to this folder, so gt_coin loads
		// Images/Roulette/MGift/gt_coin. Every branch below loads that same path.
		tpStr.Append("Images/Roulette/MGift/");
		tpStr.Append(str);

		if (str == "gt_coin")
		{
			mpMissionImg.sprite = Resources.Load<Sprite>(tpStr.ToString());
		}
		else if (str == "gt_coupon")
		{
			mpMissionImg.sprite = Resources.Load<Sprite>(tpStr.ToString());
		}
		else
		{
			mpMissionImg.sprite = Resources.Load<Sprite>(tpStr.ToString());
		}

		// SetNativeSize resizes the image to the loaded sprite's own pixel size.
		mpMissionImg.SetNativeSize();
    }

    public void DestroyContent()
    {
        // Drops the image reference before destroying the row's object.
        mpMissionImg = null;
        Destroy(gameObject);
    }
}
