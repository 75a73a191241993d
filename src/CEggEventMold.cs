using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CEggEventMold : CMold {
	public MainManager mpMainManager;

	public GameObject mpBackGroundPanel;
	public CEggDay[] mpEggDay;//0~6 7일 이벤트용
	public Button mpDayBtn;

	public void Create()
	{
		for (int i = 0; i < mpEggDay.Length; i++) {
			mpEggDay [i].Create ();
		}
	}

	public void SetMainManager(MainManager tpMainManager)
	{
		this.mpMainManager = tpMainManager;
	}

	/// <summary>
	/// Plays the egg row on login, then opens the check-in panel. The day button stays disabled
	/// meanwhile.
	/// </summary>
	public IEnumerator EggEvent()
	{
		//"isDailyBonus"값이 0일떄, 일일체크를 진행하지 않음,
		//"isDailyBonus"값이 1일때, 일일체크를 진행
		if (CGamePlayerMgr.GetInst ().mLoginAns.result.isDailyBonus == 1) {
			mpDayBtn.enabled = false;
			mpBackGroundPanel.SetActive (true);
			// Zero also satisfies % 7 == 0. A full week opens one egg every 0.3 s and then egg 7,
			// so the array needs 8 entries.
			if (mpMainManager.mDailyCheck % 7 == 0) {
				for (int i = 0; i < 7; i++) {
					mpEggDay [i].Open ();
					yield return new WaitForSeconds (0.3f);
				}
				yield return new WaitForSeconds (0.5f);

				mpEggDay [7].Open ();
			} else {
				for (int i = 0; i < mpMainManager.mDailyCheck; i++) {// 일일체크 == 5 , i = 0~4, MainDaily~4Daily On
					if (i == mpMainManager.mDailyCheck - 1) {
						mpEggDay [i].OnAni ();//5Daily만 애니메이션 실행
						mpEggDay [i].Open ();
					} else {
						mpEggDay [i].OffAni ();//애니메이션 실행 안됨
						mpEggDay [i].Open ();
					}

				}
			}
			yield return new WaitForSeconds (1.5f);
			// An mOpenType of 1 makes closing the check-in panel open the notice.
			mpMainManager.mpDailyCheck.mOpenType = 1;
			mpMainManager.DailyCheckOpen ();
		
			// Cleared only after DailyCheckOpen, so anything that call reads still sees 1.
			CGamePlayerMgr.GetInst ().mLoginAns.result.isDailyBonus = 0;
		} else {//"isDailyBonus"값이 1이나 이미 체크했기 때문에 그 상태를 유지하기 위해서 else를 한번 더 부름
			// Only a count of exactly 7 shows the final egg here.
			if (mpMainManager.mDailyCheck == 7) {
				mpEggDay [7].Open ();
			} else {
				for (int i = 0; i < mpMainManager.mDailyCheck; i++) {
					mpEggDay [i].OffAni ();//애니메이션 실행 안됨
					mpEggDay [i].Open ();
				}
			}
			mpMainManager.mpDailyCheck.CloseMove_NoSound ();


			if (PlayerPrefs.GetString ("ToDay") != System.DateTime.Now.ToString ("yyyyMMdd")) {
				mpMainManager.NoticeOpen ();
			}


		}
		mpBackGroundPanel.SetActive (false);
		mpDayBtn.enabled = true;
		yield return null;
	}
}
