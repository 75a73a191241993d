/*
 * Requests notice.list and fills this scroll content with one CEventContent row per notice,
 * rotating the order on each visit. PlayerPrefs keys fId and fIndex remember the newest notice id
 * and the rotation offset. When the newest id changes, rows appear in server order and the offset
 * restarts at 1. Otherwise the list is rotated by the stored offset, which then grows by one. The
 * image loader of CGameClient starts after the rows are built.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;

/*
 * ------------------------------------------
 * 
 * 클래스명 : CNoticeEventContent
 * 설  명 : 공지사항, 이벤트 안내 Content ScrollView
 * 
 * ------------------------------------------
 */

public class CNoticeEventContent : MonoBehaviour
{
  public CNoticeEventMold mpNoticeEventMold;
  public List<CEventContent> mpEventContentList;
  public List<NoticeLlistAns.NoticeList> mpNoticeListList;
  public GameObject mpNoEventItem;

  public void Create()
  {
    OnNoticeListReq();
  }

  public void Open()
  {
  }

  public void Close()
  {
  }

  //공지사항 및 이벤트 OnClickBtn_NoticeEvent 패널에 API 응답내용(이벤트 정보) 띄우기
  public void OnNoticeListReq()
  {
    string _URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

    Dictionary<string, string> wwwForm = null;
    wwwForm = new Dictionary<string, string>();

    NoticeLlistReq mpNoticeLlistReq = new NoticeLlistReq();
    mpNoticeLlistReq.method = "notice.list";
    mpNoticeLlistReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
    mpNoticeLlistReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
    mpNoticeLlistReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

    string mJson = string.Empty;
    mJson = JsonUtility.ToJson(mpNoticeLlistReq);
    wwwForm.Add("data", mJson);
    if (Application.version == "9.02")
    {
      wwwForm.Add("version", Application.version);
    }

    CGameClient.GetInst().post(_URL, wwwForm, this, OnNoticeListAns);
  }

  public void OnNoticeListAns(String mJsonString)
  {
    NoticeLlistAns ans = JsonUtility.FromJson<NoticeLlistAns>(mJsonString);

    if (ans.status == "ok")
    {
      CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;
      // A fresh list is made for each answer and released at the end.
      mpNoticeListList = new List<NoticeLlistAns.NoticeList>();

      // Rows from an earlier answer are destroyed before the new ones are added.
      if (mpEventContentList.Count > 0)
      {
        for (int i = 0; i < this.mpEventContentList.Count; i++)
        {
          this.mpEventContentList[i].Destroy();
        }

        mpEventContentList.Clear();
        mpEventContentList = null;
      }
      mpEventContentList = new List<CEventContent>();
      // The content height is 132 units per notice. For example, 5 notices give a height of 660.
      GetComponent<RectTransform>().sizeDelta = new Vector2(0, 132 * ans.result.noticeList.Length);

      for (int idx = 0; idx < ans.result.noticeList.Length; idx++) // 로그인 API(결과).최신공지순  만큼 
      {
        mpNoticeListList.Add(ans.result.noticeList[idx]);
      }

      if (mpNoticeListList.Count > 0)
      {
        mpNoEventItem.SetActive(false);
        // A new newest id means new notices, so the rows show in server order.
        if (mpNoticeListList[0].id != PlayerPrefs.GetInt("fId"))
        {
          for (int i = 0; i < mpNoticeListList.Count; i++)
          {
            CEventContent _go = Instantiate(CGamePFDataMgr.GetInst().PFEventContent) as CEventContent;
            _go.transform.SetParent(this.transform);
            _go.SetEventContent(mpNoticeListList[i]);
            mpEventContentList.Add(_go);
          }

          PlayerPrefs.SetInt("fId", mpNoticeListList[0].id);
          // The offset starts at 1, so the next visit with the same newest id is already rotated
          // by one.
          PlayerPrefs.SetInt("fIndex", 1);
        }
        else
        {
          // PlayerPrefs.SetInt("fIndex") 의 값을 지속적으로 증가처리

          if (PlayerPrefs.GetInt("fIndex") >= mpNoticeListList.Count)
          {
            // The offset wraps to 0 once it reaches the notice count. For example, with 3 notices
            // an offset of 3 becomes 0.
            PlayerPrefs.SetInt("fIndex", 0);
          }

          for (int i = 0; i < mpNoticeListList.Count; i++)
          {
            // Index is (i + offset) modulo count. With 3 notices and offset 1, the entries get 1,
            // 2 and 0, so sorting shows them in the order third, first, second.
            if (i + PlayerPrefs.GetInt("fIndex") < mpNoticeListList.Count)
            {
              mpNoticeListList[i].Index = i + PlayerPrefs.GetInt("fIndex");
            }
            else if (i + PlayerPrefs.GetInt("fIndex") > mpNoticeListList.Count)
            {
              mpNoticeListList[i].Index = i + PlayerPrefs.GetInt("fIndex") - mpNoticeListList.Count;
            }
            else
            {
              mpNoticeListList[i].Index = 0;
            }
          }

          mpNoticeListList.Sort((A, B) => A.Index > B.Index ? 1 : A.Index < B.Index ? -1 : 0);

          for (int i = 0; i < mpNoticeListList.Count; i++)
          {
            CEventContent _go = Instantiate(CGamePFDataMgr.GetInst().PFEventContent) as CEventContent;
            _go.transform.SetParent(this.transform);
            _go.SetEventContent(mpNoticeListList[i]);
            mpEventContentList.Add(_go);
          }

          // Moves the rotation one step further for the next visit.
          PlayerPrefs.SetInt("fIndex", PlayerPrefs.GetInt("fIndex") + 1);
        }
      }
      else
      {
        mpNoEventItem.SetActive(true);
      }

      CGameClient.GetInst().CreateImgList();
      CGameClient.GetInst().StartImgLoading();
      
      // The list is released, while the rows keep the notice objects they were given.
      mpNoticeListList.Clear();
      mpNoticeListList = null;
    }
    else
    {
      Debug.Log(ans.reason);
      CErrorMsgMold _go = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold;
      // When commonErrorMsg returns false, the error mold is destroyed, so unknown reasons show
      // nothing.
      if (!_go.commonErrorMsg(ans.reason, ans.result.title, ans.result.msg))
      {
        _go.Destroy();
      }
    }
  }

  public void SetNoticeEventMold(CNoticeEventMold tpNoticeEventMold)
  {
    mpNoticeEventMold = tpNoticeEventMold;
  }

}
