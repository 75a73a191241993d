/*
 * Runs the scrolling winner ticker. StartWinnerList posts a winner.list request, and the answer is
 * split into three-name messages that wait hidden in mLoudspeaker. The OnWrite coroutine releases
 * them one at a time and puts a fresh hidden copy back, so the queue keeps cycling. Update checks
 * every 5 s whether the stored day has changed; if it has, ListClear destroys every message and
 * fetches the list again. Release pauses while mIsOpenChk is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
public class CDisPlayMold : MonoBehaviour {

	private const float mRefreshTime = 5f;

	public MainManager mpMainManager;

	public List<CDisPlayText> mpDisPlayTextList = new List<CDisPlayText>();
	public Queue<CDisPlayText> mLoudspeaker;

	private bool mIsOpenChk;
	private int TestNum;
	private float mTime;
	private Coroutine co_OnWrite;

	public WinnerListAns mpWinnerListAns;

	void Update()
	{
		// mTime counts up to 5 s, so the day check runs about once every 5 s rather than every
		// frame.
		if (mTime < mRefreshTime) {
			mTime += Time.deltaTime * 1f;
		} else {
			// The first check on a new day stores that day under winnertoday and rebuilds the
			// ticker; later checks on the same day do nothing.
			if(PlayerPrefs.GetString ("winnertoday") != System.DateTime.Now.ToString ("yyyyMMdd")) {
				PlayerPrefs.SetString ("winnertoday", System.DateTime.Now.ToString ("yyyyMMdd"));
				ListClear ();
			}
			mTime = 0;
		}
	}


	public void Create () {
		StartWinnerList ();
	}

	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void SetMainManager(MainManager tpMainManager)
	{
		this.mpMainManager = tpMainManager;
	}

	IEnumerator OnWrite()
	{
		while (true)
		{
			// Nothing is released while mIsOpenChk is true or the queue is empty; the loop just
			// waits a frame.
			if (mLoudspeaker.Count > 0 &&
				mIsOpenChk == false)
			{
				CDisPlayText tDisPlayText = mLoudspeaker.Dequeue();

				// The copy takes the dequeued message's text and goes back, hidden, to the end of
				// the queue. The queue size therefore stays the same and the messages repeat in
				// order.
				CDisPlayText tmpDisPlayText = Instantiate (CGamePFDataMgr.GetInst ().PFDisPlayText);
				tmpDisPlayText.transform.SetParent (transform, true);
				tmpDisPlayText.SetDisPlayMold (this);
				tmpDisPlayText.Create ();
				tmpDisPlayText.mText.text = tDisPlayText.mText.text;
				tmpDisPlayText.Close ();
				mLoudspeaker.Enqueue (tmpDisPlayText);

			
				tDisPlayText.Open ();
				// Sibling index 1 places the shown message right after the first child of this
				// object.
				tDisPlayText.transform.SetSiblingIndex(1);
				mpDisPlayTextList.Add (tDisPlayText);

				// The count includes the copy just added back, so with one message the wait is 7 s
				// and with two or more it is 3 s.
				if(mLoudspeaker.Count > 1){//스페어 아이템이 적어질수록 늦어진다.
					yield return new WaitForSeconds (3f);
				}else{
					yield return new WaitForSeconds (7f);
				}
			}

			yield return null;
		}
	}

	public void IsOpenChkTrue()
    {
        mIsOpenChk = true;

    }

    public void IsOpenChkFalse()
    {
        mIsOpenChk = false;

    }

  public bool GetIsOpenChk()
    {
        return mIsOpenChk;
    }

	public void ListClear()
	{
		if (co_OnWrite != null)
			StopCoroutine(co_OnWrite);
		if (mLoudspeaker != null) {
			CDisPlayText[] tpQueueArray = mLoudspeaker.ToArray ();

			// Queued messages are destroyed and the queue is emptied before the shown messages in
			// mpDisPlayTextList are handled.
			for(int i = 0; i < tpQueueArray.Length; i++){
				StopCoroutine (tpQueueArray [i].StartEvent ());
				tpQueueArray [i].Destroy ();
			}
			mLoudspeaker.Clear ();
		}

		for (int i = 0; i < mpDisPlayTextList.Count; i++) {
			// Messages that already destroyed themselves after scrolling compare equal to null and
			// are skipped.
			if (mpDisPlayTextList[i] != null) {
				mpDisPlayTextList[i].Destroy ();
			}
		}

		mpDisPlayTextList.Clear();
		mpDisPlayTextList = null;
		mpDisPlayTextList = new List<CDisPlayText>();

		// After clearing, the winner list is requested again, and a new OnWrite starts when the
		// answer arrives.
		StartWinnerList ();
	}

	private void OnRead()
	{
		if (co_OnWrite != null)
			StopCoroutine(co_OnWrite);

		// The queue is created on first use and kept across refetches.
		if (mLoudspeaker == null)
			mLoudspeaker = new Queue<CDisPlayText>();

		string url = CGamePlayerMgr.GetInst ().mZoneAns.result.apiUrl;
		Dictionary<string, string> dic = null;

		dic = new Dictionary<string, string>();
		WinnerListReq tpWinnerListReq = new WinnerListReq();
		tpWinnerListReq.method = "winner.list";
		tpWinnerListReq.zone = CGamePlayerMgr.GetInst ().mZoneAns.result.zone;
		tpWinnerListReq.auth = CGamePlayerMgr.GetInst ().mLoginAns.auth;
		tpWinnerListReq.pid = CGamePlayerMgr.GetInst ().mLoginAns.result.info.id;

		string tData = string.Empty;
		tData = JsonUtility.ToJson(tpWinnerListReq);
		dic.Add("data", tData);
		// The version field is added only when the app version matches this exact string.
		if (Application.version == "9.02")
			dic.Add("version", Application.version);

		CGameClient.GetInst().post(url, dic, this, new CGameClient.DataHandler(OnWinnerListAns));
	}

	void OnWinnerListAns(string tJsonString)
    {
		mpWinnerListAns = JsonUtility.FromJson<WinnerListAns>(tJsonString);
		if (mpWinnerListAns.status == "ok") {
			// The auth value from the answer replaces the stored one before any further request.
			CGamePlayerMgr.GetInst ().mLoginAns.auth = mpWinnerListAns.auth;
			mpMainManager.OnGiftMsgCntReq ();
			for (int i = 0; i < mpWinnerListAns.result.winnerList.Length; ++i) {
				// Names are grouped in threes starting at 0, 3, 6 and so on, and a group is made
				// only if all three names exist. Seven names give groups at 0 and 3, and the
				// seventh name is left out.
				if (i % 3 == 0 && i + 2 < mpWinnerListAns.result.winnerList.Length) {
					CDisPlayText tpDisPlayText = Instantiate (CGamePFDataMgr.GetInst ().PFDisPlayText);
					tpDisPlayText.transform.SetParent (transform, true);
					tpDisPlayText.SetDisPlayMold (this);
					tpDisPlayText.Create ();
					tpDisPlayText.mText.text = "<Color='#E1C422FF'>"+mpWinnerListAns.result.winnerList [i] +" "+ mpWinnerListAns.result.winnerList [i+1] +" "+ mpWinnerListAns.result.winnerList [i+2] +"</Color>";
					tpDisPlayText.Close ();
					mLoudspeaker.Enqueue (tpDisPlayText);
				}
			}

			//쿠폰 우측 상단에서 배송 정보 입력 요청보내기
			if (mpWinnerListAns.result.isSend == 1) {
				mpMainManager.mpCouponPopMold.Open ();
			} else {
				mpMainManager.mpCouponPopMold.Close ();
			}

			// OnWrite starts only for an ok answer, so a failed request leaves the ticker stopped.
			co_OnWrite = StartCoroutine (OnWrite ());
		}
    }

	public void StartWinnerList()
	{
		OnRead ();
	}

	public void OnClickBtn_OpenWinnerList()
	{
		SoundController.Sound.Click();
		mpMainManager.mpWinListMold.Open ();
	}

	public void Testttt()
    {
        // Storing a fixed value that differs from today makes the next 5 s check clear and refetch
        // the ticker.
        PlayerPrefs.SetString("winnertoday", "20190110");
    }

}
