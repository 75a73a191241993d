/*
 * Builds and runs the daily check-in panel from the login answer held by CGamePlayerMgr. Create
 * turns the login bonus list into day rows under the list transform, loads the prize image and
 * stores today's day number. That number is later read by the reward coroutine, so Create has to
 * run before OpenMove. OpenMove slides the panel in. When the login answer still flags a pending
 * daily bonus, it clears that flag and starts a timed coroutine that animates today's row, plays
 * sounds and spawns the reward mold. Open hides the close button and the coroutines turn it back
 * on; CloseMove slides the panel out and deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CDailyCheck : MonoBehaviour {
	public MainManager mpMainManager;

	public CDailyCheckPanel mpDailyCheckPanel;//일일 체크 판넬
	public GameObject mpDailyCheckLIst;//일일 체크 오브젝트
	public Transform mpDailyCheckListTransform;//일일 체크리스트 트랜스포이름

	/*-----------Open 제어용-------------*/
	public int mOpenType;

	public GameObject mpCloseBtn;
	public Text mpCurrentText;

	public Image mpRewardImage;
	public GameObject mpRewardCheck;
	/*----------TotalDay를 구하기 위한---------*/
	public List<LoginResult.LoginBonus.BonusList> mpBonusList;//일일 체크 리스트를 담을 배열

	private int pThisDayTot;
	private int pThisDayLast;
	private int pThisDay;

	void Start(){
		mpDailyCheckListTransform = mpDailyCheckLIst.transform;
	}

	public void Create()
	{
		// pThisDayLast equals the bonus list length and pThisDayTot is one less, so a 7-entry list
		// gives 6 and 7. startDayAni treats a day equal to pThisDayLast as the final day.
		pThisDayTot = CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.list.Length-1;
		pThisDayLast = pThisDayTot+1;
		pThisDay=CGamePlayerMgr.GetInst().mLoginAns.result.day;

		mpCurrentText.text = pThisDay.ToString();

		// Removes the list's first existing child before the new rows are added.
		Destroy(mpDailyCheckListTransform.GetChild(0).gameObject);

		mpBonusList = new List<LoginResult.LoginBonus.BonusList>();

		// Only the first pThisDayTot entries become rows, so a 7-entry list builds 6 rows and the
		// last entry gets no row of its own.
		for (int i = 0; i < pThisDayTot; i++) {
			mpBonusList.Add(CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.list[i]);
		}


		if (mpBonusList.Count > 0) 
		{
			for (int i = 0; i < pThisDayTot; i++) 
			{
				CDay tmpCDay = Instantiate(CGamePFDataMgr.GetInst().PFDailyCheckContent);
				tmpCDay.transform.SetParent(mpDailyCheckListTransform);

				tmpCDay.SetDailyCheckContent(mpBonusList[i]);

			}

		

		}

		// The prize image comes from the login bonus urlPrize through CGameClient and is written
		// into mpRewardImage.
		CGameClient.GetInst ().EventItemImg (CGamePlayerMgr.GetInst ().mLoginAns.result.loginBonus.urlPrize, this, mpRewardImage);

		// The resize runs 0.3 s later, so it uses whatever sprite mpRewardImage holds at that
		// moment.
		Invoke ("SetNativeSize", 0.3f);

	}

	private void SetNativeSize() {

		mpRewardImage.SetNativeSize();
	}

	/*--------Open 명령어-Daily Check Panel Open-------*/
	public void Open()
	{
		// The close button stays hidden until one of the reward coroutines re-enables it.
		mpCloseBtn.SetActive(false);
		mpMainManager.OptionClose ();
		gameObject.SetActive (true);
	}

	/*-------효과음 발생을 위한- Tween 조정----*/
    public void OpenMove()
	{
		Open ();
		iTween.MoveTo(gameObject, iTween.Hash( "x", 0, "time", 0.4f));
		// Clearing isDailyBonus first makes the reward sequence run once per pending bonus. While
		// mDailyCheck is below the bonus list length, the first daily entry's type and count are
		// passed; otherwise an empty type and zero are passed.
		if (CGamePlayerMgr.GetInst().mLoginAns.result.isDailyBonus == 1)
		{
			CGamePlayerMgr.GetInst().mLoginAns.result.isDailyBonus = 0;
			if(mpMainManager.mDailyCheck < CGamePlayerMgr.GetInst().mLoginAns.result.loginBonus.list.Length){
				StartCoroutine(DayItemGetSet(CGamePlayerMgr.GetInst().mLoginAns.result.daily[0].type, CGamePlayerMgr.GetInst().mLoginAns.result.daily[0].cnt));
			}else{
				StartCoroutine(DayItemGetSet(string.Empty, 0));
			}
		}
    }

	/*--------------아이템 획득 연출 이벤트-----------*/
	IEnumerator DayItemGet(string tType)
	{
		// Waits 2.5 s before showing the reward mold for the given item type.
		yield return new WaitForSeconds(2.5f);

		CDayItemGetMold tpDayItemGetMold = Instantiate(CGamePFDataMgr.GetInst().PFDayItemGetMold);
		tpDayItemGetMold.SetItem(tType);
		tpDayItemGetMold.Open();
		SoundController.Sound.Click();
		mpCloseBtn.SetActive(true);
		yield return null;
	}

	IEnumerator DayItemGet(int tDay)
	{
		// The two sounds fire at 1 s and 1.2 s, and the mold for the given day appears at 1.8 s.
		yield return new WaitForSeconds(1f);
		SoundController.Sound.DailyCheck();
		yield return new WaitForSeconds(0.2f);
		SoundController.Sound.DailyCheck_Mark();
		yield return new WaitForSeconds(0.6f);

		CDayItemGetMold tpDayItemGetMold = Instantiate(CGamePFDataMgr.GetInst().PFDayItemGetMold);
		tpDayItemGetMold.SetItem(tDay);
		tpDayItemGetMold.Open();
		SoundController.Sound.Click();
		mpCloseBtn.SetActive(true);
		yield return null;
	}

	IEnumerator DayItemGetSet(string type, int cnt)
	{
		// Today's row animates at once, at index pThisDay-1, so day 3 is child 2. The two sounds
		// play 0.2 s apart, and the mold is set up 1.2 s after the start with today and the last
		// day number.
		startDayAni (pThisDay-1);
		SoundController.Sound.DailyCheck();
		yield return new WaitForSeconds(0.2f);
		SoundController.Sound.DailyCheck_Mark();
		yield return new WaitForSeconds(1f);

		CDayItemGetMold tpDayItemGetMold = Instantiate(CGamePFDataMgr.GetInst().PFDayItemGetMold);
		tpDayItemGetMold.SetCheckItem(type, cnt, pThisDay, pThisDayLast);
		SoundController.Sound.Click();
		mpCloseBtn.SetActive(true);
		yield return null;
	}

	public void startDayAni(int tIndex)
	{
		// On the last day, when pThisDay equals the list length, no row was built for it, so the
		// reward check mark is shown instead of a row animation.
		if (pThisDay != pThisDayLast)
			mpDailyCheckListTransform.GetChild (tIndex).GetComponent<CDay> ().OpenAni ();
		else
			mpRewardCheck.SetActive (true);
	}

	public void StopDayAni(int tIndex)
    {
        // Uses the panel's CDay array, not the children of the list transform that startDayAni
        // uses.
        mpDailyCheckPanel.mpCDayArray[tIndex].CloseAni();
    }

	/*--------Close 명령어-Daily Check Panel Close-------*/
	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void BtnSound()
	{
		// The click plays only when the stored ToDay value equals today's date in yyyyMMdd form.
		if(PlayerPrefs.GetString("ToDay") ==  System.DateTime.Now.ToString("yyyyMMdd"))
		{
			SoundController.Sound.Click();
		}
	}

	/*--------Panel Close Move 효과음을 위한-Panel Close Move----*/
	public void CloseMove()
    {
		mpMainManager.UIBackOff ();
		// mOpenType is nonzero after the egg event opened the panel. In that case the notice opens
		// whatever the stored ToDay value is, and the type resets to 0.
		if (mOpenType != 0) {//Mold차원의 notice
			if (PlayerPrefs.GetString ("ToDay") != System.DateTime.Now.ToString ("yyyyMMdd")) {
				mpMainManager.NoticeOpen ();
			} else {
				mpMainManager.NoticeOpen ();
			}
			mOpenType = 0;
		}
		// Slides the panel to x -7.2 over 0.4 s, after which iTween calls Close on this object to
		// deactivate it.
		iTween.MoveTo(gameObject, iTween.Hash( "x", -7.2, "time", 0.4f, "oncomplete", "Close"));
    }

	public void CloseMove_NoSound()
    {
		mpMainManager.UIBackOff ();
		// Unlike CloseMove, this opens the notice only when ToDay differs from today's date.
		if (mOpenType != 0) {
			if (PlayerPrefs.GetString ("ToDay") != System.DateTime.Now.ToString ("yyyyMMdd")) {
				mpMainManager.NoticeOpen ();
			}
			mOpenType = 0;

		}
        iTween.MoveTo(gameObject, iTween.Hash("x", -7.2, "time", 0.4f, "oncomplete", "Close"));
    }

	public void SetMainManager(MainManager tpMainManager)
	{
		this.mpMainManager = tpMainManager;
	}
}
