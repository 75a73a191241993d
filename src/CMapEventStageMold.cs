/*
 * Drives the event entry on the map. On Start it requests the current event stage, stores the
 * answer in CGamePlayerMgr, and shows the event date range and stage number. Depending on a saved
 * flag, it can also open CMapEventMapInfoMold at once. It closes itself when no event is running
 * or the request fails, and a failure also shows an error popup. The stage number is drawn as
 * digit prefabs that are rebuilt on every call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class CMapEventStageMold : CMold
{
    /// <summary>
    /// Seconds until close, copied from the answer; nothing in this class counts it down.
    /// </summary>
    public int mClosedate;

    public CEventMapInfo mpEventMapInfo;

    public CMapEventMapInfoMold mpMapEventMapInfoMold;

    //이벤트 정보창//
    public Text mpStage;
    public Sprite[] mStageFont;

    List<CPFStageNum> mpPFStageNumList_;

    public GameObject mpStageNumPanel;

    public Text mTimeText;

    public void Start()
    {
        SetEvent();
    }

    #region [이벤트 정보 처리.]

    //class 기본설정 메소드.
    public void SetEvent()
    {
        OnEventGetStageReq();
    }

    public void OnEventGetStageReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        EventGetStageReq data = new EventGetStageReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.method = "event.get.stage";
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string jsondata = string.Empty;
        jsondata = JsonUtility.ToJson(data);
        headers.Add("data", jsondata);

        if (Application.version == "9.02")
        {
            headers.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, headers, this, new CGameClient.DataHandler(this.OnEventGetStageAns));
    }

    public void OnEventGetStageAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mEventGetStageAns = JsonUtility.FromJson<EventGetStageAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mEventGetStageAns.status == "ok")
        {
            // A null or empty beginTime means no event is running.
            if (string.IsNullOrEmpty(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime))
            {
                this.Close();
            }
            else
            {
                CGamePlayerMgr.GetInst().CreateEventSkillDIC();

                mClosedate = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.closedate;

                // Keeps the date part before the first space and splits it on '-', so index 1 is
                // the month and index 2 the day; both times must have that form or the indexing
                // fails.
                string[] tBeginTime = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.beginTime.Split(' ')[0].Split('-');
                string[] tEndTime = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.endTime.Split(' ')[0].Split('-');

                StringBuilder tTime = new StringBuilder();
                tTime.Append(tBeginTime[1]);
                tTime.Append("월 ");
                tTime.Append(tBeginTime[2]);
                tTime.Append("일 - ");
                tTime.Append(tEndTime[1]);
                tTime.Append("월 ");
                tTime.Append(tEndTime[2]);
                tTime.Append("일");
                mTimeText.text = tTime.ToString();

                //스테이지숫자
                SetStageNum(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);

                // A saved flag of 1 opens the info popup as soon as the answer arrives; any other
                // value, including the default 0, waits for the button.
                int tEventStagePopup = PlayerPrefs.GetInt("eventstagepopup", 0);

                if (tEventStagePopup == 1)
                {
                    OnClickbtn_EventMapInfo();
                }

            }
        }
        else
        {
            // A failed answer shows an error popup built from its reason and result, then hides
            // this mold.
            CErrorMsgMold tError = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tError.SetErrorMsgEventSave(CGamePlayerMgr.GetInst().mEventGetStageAns.reason, CGamePlayerMgr.GetInst().mEventGetStageAns.result);

            this.Close();
        }
    }
    #endregion

    public void ClickSound()
    {
        SoundController.Sound.Click();
    }

    public void OnClickbtn_EventMapInfo()
    {
        mpMapEventMapInfoMold.Open();

        mpMapEventMapInfoMold.mpStageMode = 99; //이벤트버튼을 눌러 이벤트맵팝업창에 진입하는 경우 초기화.

        // The answer to this request reads the mode just set, and 99 matches neither 0 nor 1, so
        // stage selection is shown.
        mpMapEventMapInfoMold.OnEventGetStageReq();
    }

    /// <summary>
    /// Rebuilds the stage number like the info mold's digit rows, but with scale 0.8 and steps of
    /// 25, 20 or 15; for stage 21 the digits 1 and 2 land at -20 and -40. A stage of 0 draws
    /// nothing.
    /// </summary>
    public void SetStageNum(int Stage)
    {
        int i;

        if (mpPFStageNumList_ == null)
        {
            mpPFStageNumList_ = new List<CPFStageNum>();
        }
        else
        {
            for (i = 0; i < mpPFStageNumList_.Count; i++)
            {
                mpPFStageNumList_[i].Destroy();
            }

            mpPFStageNumList_.Clear();
            mpPFStageNumList_ = null;
            mpPFStageNumList_ = new List<CPFStageNum>();
        }

        //Stage을 자리수로 분리, 앞에서 부터 1, 10, 100단위
        List<int> tNum = null;
        tNum = new List<int>();

        while (Stage != 0)
        {
            tNum.Add(Stage % 10);
            Stage /= 10;
        }

        float tPostionValue = 0;

        for (i = 0; i < tNum.Count; i++)
        {

            CPFStageNum temp = Instantiate(Resources.Load<CPFStageNum>("Prefabs/PFStageNum"));
            temp.SetMapEventStageMold(this);
            temp.transform.SetParent(mpStageNumPanel.transform);
            temp.SetNum3(tNum[i]);
            temp.transform.localScale = new Vector3(0.8f, 0.8f, 1);

            if (tNum[i] == 1)
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 15.0f;
                }
                else
                {
                    tPostionValue -= 20.0f;
                }
            }
            else
            {
                if (i != 0 && tNum[i - 1] == 1)
                {
                    tPostionValue -= 20.0f;
                }
                else
                {
                    tPostionValue -= 25.0f;
                }
            }

            temp.transform.localPosition = new Vector3(tPostionValue, 0, 0);
            mpPFStageNumList_.Add(temp);
        }
    }

}
