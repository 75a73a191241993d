/*
 * Fetches the event mission list and rebuilds its scroll list of CEventMissionContent rows from
 * the reply. Create sends the request only when no earlier Create request is pending, using
 * reqCheck as the guard. OnEventMissionAns clears the guard once a reply is handled, whatever its
 * status. On an ok reply the old rows are destroyed, new rows are created, the no-mission panel is
 * toggled, and the shared new-mission counts drive the mission button's marker.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CEventMissionContent_Main : MonoBehaviour
{

	CEventMissionMold mpEventMissionMold;
	public List<EventMissionAns.EventMissionList> mpEventMissionList; // 미션리스트 데이터를 담을 리스트
	public GameObject mpEventMissionContent_Sub;//이벤트미션 컨텐트
	Transform mpContent_Transform;// 이벤트 미션 컨텐트 트랜스폼

	public GameObject newMissionText;//신규미션 텍스트
	public GameObject mpMissionReLoad;
	public GameObject mpNoMissionPanel;// 미션 리스트가 아예 없다면

	bool reqCheck;//버튼 여러번 클릭 방지

	void Start()
	{
		mpContent_Transform = mpEventMissionContent_Sub.transform;
	}

	public void Create()
	{
		// reqCheck stays true until OnEventMissionAns runs, so repeated clicks before the reply
		// send nothing.
		if (reqCheck == false)
		{
			reqCheck = true;
			OnEventMissionReq();
		}

	}
	public void SetEventMissionMold(CEventMissionMold tpEventMissionMold)
	{
		mpEventMissionMold = tpEventMissionMold;
	}



	//미션 리스트조회 -> 서버에 요청
	public void OnEventMissionReq()
	{
		string tUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		Dictionary<string, string> post_data = null;
		post_data = new Dictionary<string, string>();

		EventMissionListReq tSendMsg = new EventMissionListReq();

		tSendMsg.method = "mission.event";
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
		CGameClient.GetInst().post(tUrl, post_data, this, OnEventMissionAns);
	}

	//미션 리스트조회 -> 서버에서 응답
	void OnEventMissionAns(string tJsonString)
	{
		EventMissionAns tAnsMsg =
			   JsonUtility.FromJson<EventMissionAns>(tJsonString);

		if (tAnsMsg.status == "ok")
		{
			
			mpEventMissionList = new List<EventMissionAns.EventMissionList>();
			
			// Unlike the daily and weekly handlers, old rows are cleared on every ok reply, so an
			// empty list also empties the scroll view.
			int tContentChildCount = mpContent_Transform.childCount;

			if (tContentChildCount > 0)
			{
				for (int i = 0; i < tContentChildCount; i++)
				{
					Destroy(mpContent_Transform.GetChild(i).gameObject);//기존에 컨텐트 내에 차일드들 삭제
				}
				mpEventMissionList.Clear();
				mpEventMissionList = new List<EventMissionAns.EventMissionList>();
			}
			int tCnt = tAnsMsg.result.list.Length; //미션의 개수
			if (tCnt > 0)
			{
				mpNoMissionPanel.SetActive(false);
				for (int i = 0; i < tAnsMsg.result.list.Length; i++)
				{
					mpEventMissionList.Add(tAnsMsg.result.list[i]);

				}

				if (mpEventMissionList.Count > 0)
				{
					for (int i = 0; i < tAnsMsg.result.list.Length; i++)
					{
						CEventMissionContent tpEventMissionContent =
					   MonoBehaviour.Instantiate(CGamePFDataMgr.GetInst().PFEventMissionContent);
						tpEventMissionContent.transform.parent = mpEventMissionContent_Sub.transform;
						// Each event row is 388 tall, so 3 missions make the content 1164 high.
						mpEventMissionContent_Sub.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 388 * tAnsMsg.result.list.Length);
						tpEventMissionContent.SetMissionContent(mpEventMissionList[i]);
					}
				}
			}
			else
			{
				// The no-mission panel is switched on here and switched off when missions arrive.
				mpNoMissionPanel.SetActive(true);
			}
					
			// Only the event count is taken from this reply; the day and week counts come from the
			// stored login answer.
			int dayNewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay;
			int eventnewMissionCount = tAnsMsg.result.info.isNewMissionEvent;
			int weekNewMissionCount = CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek;

			// The text reads the stored event count before this reply's value is written back
			// below.
			if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent > 0) //새로운 미션 체크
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
			CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent = eventnewMissionCount;
		}
		// This is reset outside the status check, so a reply that is not ok still allows the next
		// Create.
		reqCheck = false;
	}

	public void OnClickbtn_ReLoad()
	{
		// This calls the request directly without setting reqCheck, so it is neither blocked by
		// nor counted in the Create guard.
		OnEventMissionReq();       // 재시도 버튼 누르면 다시 로드

		mpMissionReLoad.SetActive(false);
	}

}
