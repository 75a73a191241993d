/*
 * Loads the weekly missions, shows them as rows built from the daily mission row prefab, and runs
 * a countdown to the weekly mission's close time. OnWeeklyMissionReq posts the request.
 * OnWeeklyMissionAns rebuilds the rows, updates the new-mission markers, restarts the CloseTime
 * coroutine from the reply's closedate and fills the main prize block through SetMainMission.
 * co_StartCloseTime holds the running countdown, and each restart stops the previous one first.
 * When the countdown reaches zero a reload button is shown, and when the app returns from a pause
 * the list is requested again directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CEventWeeklyMissionContent_Main : MonoBehaviour
{
	CEventMissionMold mpEventMissionMold;
	public List<WeeklyMissionAns.WeeklyMissionList> mpWeeklyMissionList; // 미션리스트 데이터를 담을 리스트
	public GameObject mpWeeklyMissionContent_Sub;//주간미션 컨텐트
	Transform mpContent_Transform;// 주간 미션 컨텐트 트랜스폼

	/// <summary>
	/// Handle of the running CloseTime coroutine, or null when none runs, so that a new reply or a
	/// pause can stop it.
	/// </summary>
	Coroutine co_StartCloseTime;

	public Text mpMainMissionTite;//주간-미션 이름
	public Text mpMainMissionCnt;//주간-미션 진행도 텍스트
	public Slider mpMainMissionSlider;//주간-미션 달성도 슬라이더
	public Image mpMainMissionRewardImg;//주간-미션 보상 이미지
	public Text mpMainMissionRemainTime;//주간-미션 남은 시간
	public GameObject mpMainMissionWinnerBtn;
	public Text mpMissionRewardDesc;//미션 경품 설명 텍스트
	public GameObject newMissionText;//신규미션 텍스트
	public GameObject mpMissionReLoad;//미션 리로드 텍스트

	public GameObject mpMainMissionRewardCheck;
	public GameObject mpMainMissionPanel;
	public GameObject mpScrollView;
	public GameObject noMission;

	public GameObject mpIsNew;

	/// <summary>
	/// Remaining seconds until the weekly mission closes; CloseTime lowers it by one each second.
	/// </summary>
	int mClostTime;
	/// <summary>
	/// Set on pause so that only a resume that follows a pause triggers a reload.
	/// </summary>
	bool bPaused = false;
	/// <summary>
	/// Link opened by MainMissionBtn_link; it keeps the last non-empty link, because an empty one
	/// does not overwrite it.
	/// </summary>
	string mUrl = string.Empty;
	readonly int daypersecond = 86400;





	void Start()
	{
		mpContent_Transform = mpWeeklyMissionContent_Sub.transform;
	}

	public void Create()
	{
		OnWeeklyMissionReq();
	}
	public void SetEventMissionMold(CEventMissionMold tpEventMissionMold)
	{
		mpEventMissionMold = tpEventMissionMold;
	}



	//미션 리스트조회 -> 서버에 요청
	public void OnWeeklyMissionReq()
	{
		string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Dictionary<string, string> post_data = null;
		post_data = new Dictionary<string, string>();

		WeeklyMissionListReq tSendMsg = new WeeklyMissionListReq();

		tSendMsg.method = "mission.week";
		tSendMsg.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		tSendMsg.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		tSendMsg.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

		string tJson = string.Empty;
		tJson = JsonUtility.ToJson(tSendMsg);
		post_data.Add("data", tJson);
		if (Application.version == "9.02")
		{
			post_data.Add("version", Application.version);
		}
		CGameClient.GetInst().post(tUrl, post_data, this, OnWeeklyMissionAns);
	}

	//미션 리스트조회 -> 서버에서 응답
	void OnWeeklyMissionAns(string tJsonString)
	{
		WeeklyMissionAns tAnsMsg =
			   JsonUtility.FromJson<WeeklyMissionAns>(tJsonString);

		if (tAnsMsg.status == "ok")
		{
			if (tAnsMsg.result.list.Length > 0)
			{
				mpWeeklyMissionList = new List<WeeklyMissionAns.WeeklyMissionList>();
				mpMainMissionPanel.SetActive(true);
				mpScrollView.SetActive(true);
				noMission.SetActive(false);

				int tContentChildCount = mpContent_Transform.childCount;
				if (tContentChildCount > 0)
				{
					for (int i = 0; i < tContentChildCount; i++)
					{
						Destroy(mpContent_Transform.GetChild(i).gameObject);//기존에 컨텐트 내에 차일드들 삭제
					}
					mpWeeklyMissionList.Clear();
					mpWeeklyMissionList = new List<WeeklyMissionAns.WeeklyMissionList>();
				}
				for (int i = 0; i < tAnsMsg.result.list.Length; i++)
				{
					mpWeeklyMissionList.Add(tAnsMsg.result.list[i]);
				}

				if (mpWeeklyMissionList.Count > 0)
				{
					for (int i = 0; i < tAnsMsg.result.list.Length; i++)
					{
						// Weekly rows reuse the daily prefab and its SetMissionContent, and are
						// 142 high like the daily list.
						CDailyMissionContent tpDailyMissionContent =
					   MonoBehaviour.Instantiate(CGamePFDataMgr.GetInst().PFDailyMissionContent); // 디일리 미션 컨텐트 프리팹 데이터 매니저에 있음
						tpDailyMissionContent.transform.parent = mpWeeklyMissionContent_Sub.transform;

						mpWeeklyMissionContent_Sub.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 142 * tAnsMsg.result.list.Length);
						tpDailyMissionContent.SetMissionContent(mpWeeklyMissionList[i]);
					}
				}

				int dayNewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay;
				int weekNewMissionCount = tAnsMsg.result.info.isNewMissionWeek;
				int eventnewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent;

				if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek > 0) //새로운 미션 체크
				{
					newMissionText.SetActive(true);
				}
				else
				{
					newMissionText.SetActive(false);
				}

				if (dayNewMissionCount + weekNewMissionCount + eventnewMissionCount > 0)
				{
					mpEventMissionMold.mpMainManager.mpMissionBtn.NewPanelOpen();
				}
				else
				{
					mpEventMissionMold.mpMainManager.mpMissionBtn.NewPanelClose();
				}
				// Writes this reply's week count back so the daily and event handlers include it
				// in their badge sums.
				CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek = weekNewMissionCount;


				mClostTime = tAnsMsg.result.main.closedate; // 주간미션 남은시간 받아옴.

				// Stopping the old countdown first keeps a single coroutine decrementing
				// mClostTime; two running together would remove two seconds per second.
				if (co_StartCloseTime != null)
				{
					StopCoroutine(co_StartCloseTime);
					co_StartCloseTime = null;
				}
				co_StartCloseTime = StartCoroutine(CloseTime()); // 시간 돌리기 시작

				if(tAnsMsg.result.main.isNew == 1)
				{
					mpIsNew.SetActive(true);
				}
				else
				{
					mpIsNew.SetActive(false);
				}

				SetMainMission(
					tAnsMsg.result.main.desc,
					tAnsMsg.result.main.cnt,
					tAnsMsg.result.main.cntTot,
					tAnsMsg.result.main.urlPrize,
					tAnsMsg.result.main.link,
					tAnsMsg.result.main.txtPrize
				);

			}
			else
			{
				mpMainMissionPanel.SetActive(false);
				mpScrollView.SetActive(false);
				noMission.SetActive(true);
			}

		}
	}

	void SetMainMission(string desc, int cnt, int cntTot, string urlPrize, string link, string txtPrize)
	{
		SetMainMissionPrizeImg(urlPrize); // 경품 이미지
		// SetMainMissionPrizeImg above has already shown or hidden the winner button from the
		// prize URL, and an empty link then hides it, so the link check decides last.
		if (link == string.Empty)
		{
			mpMainMissionWinnerBtn.SetActive(false);
		}
		else
		{
			mUrl = link;
		}

		if (cnt >= cntTot)
		{
			mpMainMissionRewardCheck.SetActive(true);
		}
		else
		{
			mpMainMissionRewardCheck.SetActive(false);
		}

		mpMissionRewardDesc.text = txtPrize;
		mpMainMissionTite.text = desc;
		mpMainMissionSlider.maxValue = cntTot;
		mpMainMissionSlider.value = cnt;
		System.Text.StringBuilder t_Text = new System.Text.StringBuilder();
		t_Text.Append(cnt.ToString());
		t_Text.Append("/");
		t_Text.Append(cntTot.ToString());
		mpMainMissionCnt.text = t_Text.ToString();

	}
	/// <summary>
	/// Opens the link stored by the most recent reply that carried a non-empty one.
	/// </summary>
	public void MainMissionBtn_link()
	{
		Application.OpenURL(mUrl);
	}
	public void SetMainMissionPrizeImg(string tUrl)
	{
		if (tUrl != string.Empty)
		{
			mpMainMissionWinnerBtn.SetActive(true);
			// The prize image is loaded through CGameClient into the reward image slot.
			CGameClient.GetInst().EventItemImg(tUrl, this, mpMainMissionRewardImg);

		}
		else
		{
			mpMainMissionWinnerBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Each second it splits mClostTime into units: 93784 gives 1 day (93784/3600/24) with 7384
	/// left, then 2 hours with 184 left, then 3 minutes and 4 seconds, shown as 1일 2시간 3분.
	/// </summary>
	IEnumerator CloseTime()
	{
		while (true)
		{
			// Reaching zero clears the handle and leaves the loop, after which the reload prompt
			// is shown below.
			if (mClostTime <= 0)
			{
				StopCoroutine(co_StartCloseTime);
				co_StartCloseTime = null;
				break;
			}

			int tdd = mClostTime / 3600 / 24;
			int delHour = mClostTime - (tdd * daypersecond);

			int hour = delHour / 3600;
			int delMin = delHour - (hour * 3600);

			int min = delMin / 60;
			int delSec = delMin - (min * 60);

			// After these divisions delHour and delMin hold whole hours and minutes, the same
			// values as hour and min.
			delHour = delHour / 3600; // 시, 분, 초 형식으로 바꿔줌.
			delMin = delMin / 60;

			// The largest non-zero unit picks the format: with days left the seconds are dropped,
			// and below one minute only seconds are shown.
			if (tdd > 0)
			{
				mpMainMissionRemainTime.text = string.Format("{0:0}일 {1:0}시간 {2:0}분", tdd, delHour, delMin);
			}
			else if (delHour > 0)
			{
				mpMainMissionRemainTime.text = string.Format("{0:0}시간 {1:0}분", delHour, delMin);
			}
			else if (delMin > 0)
			{
				mpMainMissionRemainTime.text = string.Format("{0:0}분 {1:0}초", delMin, delSec);
			}
			else
			{
				mpMainMissionRemainTime.text = string.Format("{0:0}초", delSec);
			}


			// The count drops only after each one-second wait, so the first value displayed is the
			// full closedate from the reply.
			yield return new WaitForSeconds(1);
			mClostTime--; // 1초 감소
		}

		if (mClostTime <= 0)
		{
			mpMissionReLoad.SetActive(true);
		}
		yield return null;
	}


	public void OnClickbtn_ReLoad()
	{
		OnWeeklyMissionReq();       // 재시도 버튼 누르면 다시 로드
		mpMissionReLoad.SetActive(false);
	}

	//앱이 일시정지, 재실행 될때 호출된다.
	void OnApplicationPause(bool pause)
	{
		// Pausing stops the countdown; on resume a fresh request restarts it from the server's
		// closedate rather than from the old count.
		if (pause == true)
		{
			//앱이 일시정지 될때
			bPaused = true;
			if (co_StartCloseTime != null)
			{
				StopCoroutine(co_StartCloseTime);
				co_StartCloseTime = null;
			}
		}
		else
		{
			// bPaused makes the refetch happen only on a resume that follows a recorded pause.
			if (bPaused == true)
			{
				bPaused = false;

				if (co_StartCloseTime != null)
				{
					StopCoroutine(co_StartCloseTime);
					co_StartCloseTime = null;
				}
				OnWeeklyMissionReq();
			}
		}
	}


}
