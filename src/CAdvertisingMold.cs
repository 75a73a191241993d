/*
 * Builds and owns the scrolling list of ad-video buttons for the mini game. Create clears any
 * previous buttons, resets the content height and sends the notice list request. The answer
 * callback creates one button per notice, either in server order or rotated by a start offset kept
 * in PlayerPrefs so each reopen begins with a different ad. After a failed reward,
 * Reward_AutoStart rebuilds the list and closes the panel half a second later, and Close hands
 * control back to the mini game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SimpleJSON;
using System;

public class CAdvertisingMold : MonoBehaviour
{
    public CMiniGame mpMiniGame;

    public CAdvertisingContent mpAdvertisingContent;
    /// <summary>
    /// Buttons currently shown; Create destroys and empties them before a rebuild so repeated opens
    /// do not stack duplicates.
    /// </summary>
    public List<CAdvertisingBtn> mCAdvertisingBtnList;

    public CAdvertisingView mpAdvertisingView;

    public List<NoticeListVideoAns.NoticeList> mpNoticeListList;

    public GameObject mpViewCloseBtn;

    public Text mpNoContent;

    public CWarning mpWarning;

    public void Create()
    {
        if (mCAdvertisingBtnList == null)
        {
            mCAdvertisingBtnList = new List<CAdvertisingBtn>();
        }
        else
        {
            for (int i = 0; i < mCAdvertisingBtnList.Count; i++)
            {
                mCAdvertisingBtnList[i].Destroy();
            }
            mCAdvertisingBtnList.Clear();
        }
        // Height stays 0 until the answer arrives; the callback then sets it to 130 per notice.
        mpAdvertisingContent.GetComponent<RectTransform>().sizeDelta = new Vector2(620, 0);
        OnNoticeListVideoReq();
        Debug.Log("mpWarning.SetAdvertisingMold");
        mpWarning.SetAdvertisingMold(this);
    }


    public void OnNoticeListVideoReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        NoticeListVideoReq NoticeListVideoReq = new NoticeListVideoReq();
        NoticeListVideoReq.method = "notice.list.video";
        NoticeListVideoReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        NoticeListVideoReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        NoticeListVideoReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string _stringToEncode = string.Empty;
        _stringToEncode = JsonUtility.ToJson(NoticeListVideoReq);
        headers.Add("data", _stringToEncode);

        // The version header is sent only when the app version string equals this literal.
        if (UnityEngine.Application.version == "9.02")
        {
            headers.Add("version", UnityEngine.Application.version);
        }
        CGameClient.GetInst().post(url, headers, this, OnNoticeListVideoAns);
    }

    public void OnNoticeListVideoAns(string tJsonString)
    {
        NoticeListVideoAns NoticeListVideoAns = JsonUtility.FromJson<NoticeListVideoAns>(tJsonString);

        if (NoticeListVideoAns.status == "ok")
        {
            // Each answer carries the auth value for the next request, so it replaces the stored
            // one.
            CGamePlayerMgr.GetInst().mLoginAns.auth = NoticeListVideoAns.auth;
            mpNoticeListList = new List<NoticeListVideoAns.NoticeList>();
            for (int i = 0; i < NoticeListVideoAns.result.noticeList.Length; i++)
            {
                    mpNoticeListList.Add(NoticeListVideoAns.result.noticeList[i]);
            }

            // A list whose first notice id differs from the stored fId is treated as new: buttons
            // follow server order and the rotation offset restarts at 1. An empty list always
            // takes the other branch.
            if(mpNoticeListList.Count > 0 && mpNoticeListList[0].id != PlayerPrefs.GetInt("fId"))
            {
                // Allows 130 pixels per entry, so 4 notices give a content height of 520.
                mpAdvertisingContent.GetComponent<RectTransform>().sizeDelta = new Vector2(620, 130 * mpNoticeListList.Count);
                for (int i = 0; i < mpNoticeListList.Count; i++)
                {
                    CAdvertisingBtn tCAdvertisingBtn = Instantiate(CGamePFDataMgr.GetInst().PFAdvertisingBtn);
                    tCAdvertisingBtn.transform.SetParent(mpAdvertisingContent.transform);

                    tCAdvertisingBtn.SetAdvertisingMold(this);
                    tCAdvertisingBtn.SetRouletteInfo(mpNoticeListList[i]);
                    tCAdvertisingBtn.SetImg(mpNoticeListList[i].isVideoReward);
                    mCAdvertisingBtnList.Add(tCAdvertisingBtn);
                }
                PlayerPrefs.SetInt("fId", mpNoticeListList[0].id);
                PlayerPrefs.SetInt("fIndex",1);
            }
            else
            {
                // Keeps the offset below the list size; with an empty list this resets it to 0.
                if (PlayerPrefs.GetInt("fIndex") >= mpNoticeListList.Count)
                {
                    PlayerPrefs.SetInt("fIndex", 0);
                }
                // Gives each notice a sort key that rotates the list by fIndex. With 3 notices and
                // fIndex 1 the keys become 1, 2, 0, so the sorted order is notice 2, 0, 1; with
                // fIndex 2 the keys are 2, 0, 1, giving 1, 2, 0.
                for (int i = 0; i < mpNoticeListList.Count; i++)
                {
                    //인덱스 셋팅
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

                //정렬
                mpNoticeListList.Sort(delegate (NoticeListVideoAns.NoticeList A, NoticeListVideoAns.NoticeList B)
                {
                    // Sorts ascending by the rotation key; List.Sort is not stable, but for any
                    // offset below the list size the keys are all distinct.
                    if (A.Index > B.Index)
                    {
                        return 1;
                    }
                    else if (A.Index < B.Index)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                });

                mpAdvertisingContent.GetComponent<RectTransform>().sizeDelta = new Vector2(620, 130 * mpNoticeListList.Count);
                for (int i = 0; i < mpNoticeListList.Count; i++)
                {
                    CAdvertisingBtn tCAdvertisingBtn = Instantiate(CGamePFDataMgr.GetInst().PFAdvertisingBtn);
                    tCAdvertisingBtn.transform.SetParent(mpAdvertisingContent.transform);

                    tCAdvertisingBtn.SetAdvertisingMold(this);
                    tCAdvertisingBtn.SetRouletteInfo(mpNoticeListList[i]);
                    tCAdvertisingBtn.SetImg(mpNoticeListList[i].isVideoReward);
                    mCAdvertisingBtnList.Add(tCAdvertisingBtn);
                }
                // Resets the content's local position to the origin after the rotated list is
                // built.
                mpAdvertisingContent.transform.localPosition = Vector2.zero;
                // Advances the offset so the next open starts one notice further along; the check
                // above wraps it to 0 once it reaches the list size.
                PlayerPrefs.SetInt("fIndex", PlayerPrefs.GetInt("fIndex") + 1);
            }

            CGameClient.GetInst().CreateImgList();
            CGameClient.GetInst().StartImgLoading();
            // Each button keeps its own notice reference, so the mold's working list can be
            // dropped.
            mpNoticeListList.Clear();
            mpNoticeListList = null;

            if (mCAdvertisingBtnList.Count <= 0)
            {
                Debug.Log("시청 가능한 광고가 없습니다.");
                mpNoContent.gameObject.SetActive(true);

            }
            else
            {
                mpNoContent.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.Log(NoticeListVideoAns.reason);
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // A false return from commonErrorMsg means the popup is not kept, so it is destroyed
            // at once.
            if (!tErrorMsgMold.commonErrorMsg(NoticeListVideoAns.reason, NoticeListVideoAns.result.title, NoticeListVideoAns.result.msg))
            {
                tErrorMsgMold.Destroy();
            }
        }
    }

    /// <summary>
    /// Waits half a second, then clicks the first button whose reward is still unclaimed; if every
    /// button is claimed, or there are none, it shows an all-watched message and closes the panel.
    /// </summary>
    IEnumerator Co_AdvertisingShow()
    {
        bool check = false;
        mpNoContent.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < mCAdvertisingBtnList.Count; i++)
        {
            if (!check)
            {
                if (mCAdvertisingBtnList[i].mIsVideoReward != 1)
                {
                    check = true;
                    mCAdvertisingBtnList[i].OnClickBtn_AdvertisingBtn();
                }
            }

        }
        if (!check)
        {
            CErrorMsgMold tErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tErrorMsgMold.SetErrorMsg("시청 가능한 광고를 모두 시청하셨습니다.");
            Close();
        }
    }

    public void SetMiniGame(CMiniGame tpMiniGame)
    {
        mpMiniGame = tpMiniGame;
    }

    public void Reward_AutoStart()
    {
        mpAdvertisingView.Close();
        Create();
        // Invoke calls Close by name after 0.5 seconds, so the string must match the method name.
        Invoke("Close", 0.5f);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
    public void Close()
    {
        // The active check makes a repeated call do nothing; only the call that actually hides
        // this panel reopens the mini game.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            mpMiniGame.Open();
        }
          
    }
}
