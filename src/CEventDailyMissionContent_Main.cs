/*
 * Requests the daily mission list from the server and builds the daily mission screen from the
 * answer. Create calls OnDailyMissionReq, which posts a JSON request through CGameClient.
 * OnDailyMissionAns receives the reply, rebuilds one CDailyMissionContent row per mission under
 * the content object, fills the main mission block through SetMainMission and updates the
 * new-mission markers. The handler uses the transform cached in Start and the mold passed to
 * SetEventMissionMold, so both must be in place before a reply arrives. A reply whose status is
 * not "ok" leaves the screen as it was.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class CEventDailyMissionContent_Main : MonoBehaviour
{

	/// <summary>
	/// Gives access to the main mission button; it must be set before a reply is handled, or the
	/// badge update below dereferences null.
	/// </summary>
	CEventMissionMold mpEventMissionMold;
	public List<DailyMissionAns.DailyMissionList> mpDailyMissionList; // 미션리스트 데이터를 담을 리스트
	public GameObject mpDailyMissionContent_Sub;//데일리미션 컨텐트
	Transform mpContent_Transform;// 데일리 미션 컨텐트 트랜스폼


	public Text mpMainMissionTitle;//미션 이름
	public Text mpMainMissionCnt;//미션 진행도 텍스트
	public Slider mpMainMissionSlider;//미션 달성도 슬라이더
	public Image mpMainMissionRewardImg;//미션 보상 이미지
	public Text mpMainMissionRewardName;//미션 보상 이름
	public GameObject mpMainMissionRewardCheck;//미션 보상상태 체크표시
	public Image mpMainMissionDescImg;//미션 설명 이미지
	public Text mpMainMissionDesc;//미션 설명 텍스트

	public GameObject newMissionText;//미션완료 상태 텍스트
	public GameObject mpMainMissionPanel;//미션 메인 전체 패널
	public GameObject mpScrollView;//리스트스크롤 뷰
	public GameObject mpMissionDesc;//미션 디스크립션 패널
	public GameObject noMission;//미션 없음 패널

	public GameObject mpMainIsNew;




	/// <summary>
	/// Caches the content transform that OnDailyMissionAns clears and refills; a reply arriving
	/// before Start runs would find it null.
	/// </summary>
	void Start()
	{
		mpContent_Transform = mpDailyMissionContent_Sub.transform;
	}

	public void Create()
	{
		OnDailyMissionReq();
	}
	public void SetEventMissionMold(CEventMissionMold tpEventMissionMold)
	{
		mpEventMissionMold = tpEventMissionMold;
	}



	//미션 리스트조회 -> 서버에 요청
	public void OnDailyMissionReq()
	{
		// The endpoint comes from the zone answer, and the player id and auth token come from the
		// login answer, so both must be loaded before this is called.
		string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Dictionary<string, string> post_data = null;
		post_data = new Dictionary<string, string>();

		DailyMissionListReq tSendMsg = new DailyMissionListReq();

		tSendMsg.method = "mission.day";
		tSendMsg.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		tSendMsg.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		tSendMsg.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

		string tJson = string.Empty;
		tJson = JsonUtility.ToJson(tSendMsg);
		post_data.Add("data", tJson);
		// The version field is added only when the app version is exactly this string; for any
		// other version the post carries just the data field.
		if (Application.version == "9.02")
		{
			post_data.Add("version", Application.version);
		}
		// The reply arrives later through OnDailyMissionAns; nothing on screen changes here.
		CGameClient.GetInst().post(tUrl, post_data, this, OnDailyMissionAns);
	}

	//미션 리스트조회 -> 서버에서 응답
	void OnDailyMissionAns(string tJsonString)
	{
		DailyMissionAns tAnsMsg =
			   JsonUtility.FromJson<DailyMissionAns>(tJsonString);

		if (tAnsMsg.status == "ok")
		{

			if (tAnsMsg.result.list.Length > 0)
			{
				// The token from the reply replaces the stored one, so later requests use it; this
				// happens only when the list is non-empty.
				CGamePlayerMgr.GetInst().mLoginAns.auth = tAnsMsg.auth;//토큰
				mpDailyMissionList = new List<DailyMissionAns.DailyMissionList>();
				PlayerPrefs.SetInt("isphone", tAnsMsg.result.isPhone);
				mpMainMissionPanel.SetActive(true);
				mpScrollView.SetActive(true);
				mpMissionDesc.SetActive(true);
				noMission.SetActive(false);
				int tContentChildCount = mpContent_Transform.childCount;
				if (tContentChildCount > 0)
				{
					// Destroy takes effect at the end of the frame, so the children stay in place
					// and GetChild(i) remains valid for every index in this loop.
					for (int i = 0; i < tContentChildCount; i++)
					{
						Destroy(mpContent_Transform.GetChild(i).gameObject);//기존에 컨텐트 내에 차일드들 삭제
					}
					mpDailyMissionList.Clear();
					mpDailyMissionList = new List<DailyMissionAns.DailyMissionList>();
				}
				for (int i = 0; i < tAnsMsg.result.list.Length; i++)
				{
					mpDailyMissionList.Add(tAnsMsg.result.list[i]);
					
				}

				if (mpDailyMissionList.Count > 0)
				{
					for (int i = 0; i < tAnsMsg.result.list.Length; i++)
					{
						CDailyMissionContent tpDailyMissionContent =
					   MonoBehaviour.Instantiate(CGamePFDataMgr.GetInst().PFDailyMissionContent);

						tpDailyMissionContent.transform.parent = mpDailyMissionContent_Sub.transform;

						// Content height is 142 per row, so 5 missions give 710; the same value is
						// written on each pass.
						mpDailyMissionContent_Sub.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 142 * tAnsMsg.result.list.Length);
						tpDailyMissionContent.SetMissionContent(mpDailyMissionList[i]);
					}
				}


				// 메인- 미션 data 
				if(tAnsMsg.result.main.isNew == 1)
				{
					mpMainIsNew.SetActive(true);
				}
				else
				{
					mpMainIsNew.SetActive(false);
				}
				SetMainMission(tAnsMsg.result.main.cnt,
								tAnsMsg.result.main.cntTot,
								tAnsMsg.result.main.desc,
								tAnsMsg.result.main.giftName,
								tAnsMsg.result.main.giftType,
								tAnsMsg.result.main.giftCnt);

				// The day count comes from this reply, while the week and event counts come from
				// the stored login answer, so the badge sums fresh daily data with the last known
				// other counts.
				int dayNewMissionCount = tAnsMsg.result.info.isNewMissionDay;
				int weekNewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek;
				int eventnewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent;


				// This reads the stored day count before it is overwritten below, so the text
				// reflects the previous value rather than this reply's.
				if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay > 0)
				{
					newMissionText.SetActive(true);
				}
				else
				{
					newMissionText.SetActive(false);
				}

				// Any of the three counts above zero turns on the mission button's new marker; all
				// zero turns it off.
				if (dayNewMissionCount + weekNewMissionCount + eventnewMissionCount > 0)
				{
					mpEventMissionMold.mpMainManager.mpMissionBtn.NewPanelOpen();
				}
				else
				{
					mpEventMissionMold.mpMainManager.mpMissionBtn.NewPanelClose();
				}

				// Storing the reply's count lets the weekly and event handlers use it when they
				// sum their own badges.
				CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay = dayNewMissionCount;


			}
			else // 미션 리스트가 아예 없으면
			{
				// An empty list hides the mission panels and shows the no-mission panel; the
				// existing rows and the stored token are left untouched.
				mpMainMissionPanel.SetActive(false);
				mpScrollView.SetActive(false);
				mpMissionDesc.SetActive(false);
				noMission.SetActive(true);
			}
		}
	}

	//디일리 메인 미션 설명이미지
	public void SetMissionDescImg(string tUrl)
	{
		CGameClient.GetInst().EventItemImg(tUrl, this, mpMainMissionDescImg);
	}



	/// <summary>
	/// Fills the main mission block; the reward check shows when cnt reaches cntTot, so 3 of 3
	/// shows it and 2 of 3 hides it.
	/// </summary>
	void SetMainMission(int cnt, int cntTot, string title, string giftanme, string giftType, int giftCnt)
	{
		
		if (cnt >= cntTot)//미션 달성도가 100이상일때 리워드 체크표시 활성화
		{
			mpMainMissionRewardCheck.SetActive(true);
		}
		else
		{
			mpMainMissionRewardCheck.SetActive(false);
		}

		System.Text.StringBuilder tPath = new System.Text.StringBuilder();
		tPath.Append("Images/Roulette/MGift/");
		tPath.Append(giftType);

		// Every branch loads the same Resources path, Images/Roulette/MGift/ followed by the gift
		// type.
		if (giftType == "gt_coin")
		{
			mpMainMissionRewardImg.sprite = Resources.Load<Sprite>(tPath.ToString());
		}
		else if (giftType == "gt_coupon")
		{
			mpMainMissionRewardImg.sprite = Resources.Load<Sprite>(tPath.ToString());
		}
		else
		{
			mpMainMissionRewardImg.sprite = Resources.Load<Sprite>(tPath.ToString());
		}
		// SetNativeSize resizes the image to the loaded sprite's own size.
		mpMainMissionRewardImg.SetNativeSize();

		System.Text.StringBuilder t_Text = new System.Text.StringBuilder();
		t_Text.Append(cnt.ToString());
		t_Text.Append("/");
		t_Text.Append(cntTot.ToString());

		// maxValue is set before value so the slider does not clamp cnt against the old maximum.
		mpMainMissionSlider.maxValue = cntTot;
		mpMainMissionSlider.value = cnt;
		mpMainMissionCnt.text = t_Text.ToString();
		mpMainMissionTitle.text = title;
		mpMainMissionRewardName.text = giftanme;

	}

}
