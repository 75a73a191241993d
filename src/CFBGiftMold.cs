/*
 * Queues one gift panel per login reward entry and opens them one at a time, each half a second
 * after StartNextEvent is called. FBGiftPanelCreate builds all panels, parents them under this
 * mold, gives each a reference to it, and starts the first. When the queue is empty, the login
 * reward array is cleared, the mold closes, and the event stage notice opens at most once per
 * local day.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CFBGiftMold : CMold
{
	/// <summary>
	/// Null until FBGiftPanelCreate runs, so StartNextEvent needs that call first.
	/// </summary>
	public Queue<CFBGiftPanel> mQueueFBGiftPanel;

	public void FBGiftPanelCreate(LoginResult.FidCntReward[] tFidCntReward)
	{
		Debug.Log("실행");
		mQueueFBGiftPanel = new Queue<CFBGiftPanel>();
		for (int i = 0; i < tFidCntReward.Length; i++)
		{
			CFBGiftPanel cFBGiftPanel = UnityEngine.Object.Instantiate(CGamePFDataMgr.GetInst().PFFBGiftPanel);
			cFBGiftPanel.Create();
			cFBGiftPanel.SetItem(tFidCntReward[i].type, tFidCntReward[i].cnt);
			cFBGiftPanel.SetFBGiftMold(this);
			cFBGiftPanel.transform.SetParent(base.transform);
			mQueueFBGiftPanel.Enqueue(cFBGiftPanel);
		}
		StartNextEvent();
	}

	public void StartNextEvent()
	{
		StartCoroutine(NextEvent());
	}

	private IEnumerator NextEvent()
	{
		if (mQueueFBGiftPanel.Count > 0)
		{
			yield return new WaitForSeconds(0.5f);
			mQueueFBGiftPanel.Dequeue().Open();
		}
		else
		{
			CGamePlayerMgr.GetInst().mLoginAns.result.fidCntReward = null;
			yield return new WaitForSeconds(0.5f);
			Close();
			// EventToDay holds the yyyyMMdd stamp of the last day the notice was shown, so another
			// empty-queue pass on the same date skips it; the notice also needs a non-null event
			// begin time.
			if (CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime != null && PlayerPrefs.GetString("EventToDay") != DateTime.Now.ToString("yyyyMMdd"))
			{
				PlayerPrefs.SetString("EventToDay", DateTime.Now.ToString("yyyyMMdd"));
				MainManager.main.mpEventStageMold.OnClickbtn_EventRang();
				MainManager.main.mpEventStageNotice.SetActive(true);
				Debug.Log("첫2");
			}
		}
		yield return null;
	}
}
