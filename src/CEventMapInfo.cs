/*
 * Prepares and runs the event-stage info panel. Create reads the shared player state in
 * CGamePlayerMgr to set up the skill view, the selected character icon, the stage number digits
 * and the mission text, so the login answer and the event-stage answer must already be stored
 * there. EventGameStart posts a start request whose method depends on the event mode.
 * OnGameStartEventAns then either copies the returned auth and heart values back into that shared
 * state and fades into the loading scene, or shows an error popup and hides the fade panel again.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CEventMapInfo : CMold
{
    private const String path = "Assets/Resources/Maps/";


    public CEventMapInfoSkill mpEventMapInfoSkill;
    public CMapEventMapInfoMold mpMapEventMapInfoMold;

    /// <summary>
    /// Parent of the digit images; NumberImageSetting moves it left by 26 units for each digit
    /// beyond the first.
    /// </summary>
    public GameObject Levelmold;

    /// <summary>
    /// levelNum is indexed by digit value, so it needs entries 0 to 9; levelT holds the three digit
    /// slots, filled from index 0 with the leading digit.
    /// </summary>
    public Sprite[] levelNum;
    public Image[] levelT;

    public Text missionTypeText;
    public Image mpChar;
    public Text mpScore;

    public GameObject mpPFFadeOut;

    public void Create()
    {
        mpEventMapInfoSkill.SetEventSkill();

        //  현재 선택 중인 캐릭터 이미지
        var tLevelStr = new System.Text.StringBuilder("Images/Char/");
        tLevelStr.Append(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId);

        // Characters with more than three slots use the "mc" icon, the rest the "m" icon, e.g. id
        // 1003 with slotCnt 4 loads "Images/Char/1003mc".
        if (CGamePlayerMgr.GetInst().mDICCharInfo[CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId].slotCnt > 3)
        {
            tLevelStr.Append("mc");        // 4칸 이상 아이콘
            mpChar.sprite = Resources.Load<Sprite>(tLevelStr.ToString());
        }                      
        else 
        {
            tLevelStr.Append("m");        // 3칸 이하 아이콘
            mpChar.sprite = Resources.Load<Sprite>(tLevelStr.ToString());
        }
        

        // The same event stage number drives both the digit display and the mission lookup.
        NumberImageSetting(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage);
        SetMissionType(MissionTypeReader(CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage));
    }

    /// <summary>
    /// Splits num into digits and shows only the significant ones, e.g. 123 gives n100 = 1, n10 =
    /// 2, n1 = 3 and three slots at x = -52; 45 gives two slots at x = -26; 7 gives one slot at x =
    /// 0; 105 keeps n10 at 0 and shows "1", "0", "5".
    /// </summary>
    private void NumberImageSetting(int num)
    {
        int n100 = 0;
        int n10 = 0;
        int n1 = 0;

        if(num >= 100)
        {
            n100 = num / 100;
            num -= (n100 * 100);
        }
        if(num >= 10)
        {
            n10 = num / 10;
            num -= (n10 * 10);
        }
        if(num<10)
        {
            n1 = num;
        }

        // The three conditions do not overlap, so exactly one layout is applied per call.
        if(n100 == 0 && n10 == 0)
        {
            Levelmold.transform.localPosition = new Vector2(0, 225);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(false);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[n1];
        }
        if (n100 == 0 && n10 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(-26, 225);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(false);
            levelT[0].sprite = levelNum[n10];
            levelT[1].sprite = levelNum[n1];
        }
        if(n100 > 0)
        {
            Levelmold.transform.localPosition = new Vector2(-52, 225);
            levelT[0].gameObject.SetActive(true);
            levelT[1].gameObject.SetActive(true);
            levelT[2].gameObject.SetActive(true);
            levelT[0].sprite = levelNum[n100];
            levelT[1].sprite = levelNum[n10];
            levelT[2].sprite = levelNum[n1];
        }
    }

    /// <summary>
    /// mapName is 1-based: stage 1 reads mMapTextList[0].
    /// </summary>
    private int MissionTypeReader(int mapName) // 파일 명 참조 레벨 불러옴 -- 레벨별 스크립트 주입 테스트용
    {
        string tTxtStr = string.Empty;


        tTxtStr = CBundleDataMgr.GetInst().mMapTextList[mapName - 1].ToString();
        string[] tStr;
        // Splitting on both tab and newline flattens every row and column of the map text into one
        // token array.
        tStr = tTxtStr.Split('\t', '\n');

        // int.Parse throws if the token at index 64 is not an integer.
        int tint = int.Parse(tStr[64]);

        return tint;
    }

    /// <summary>
    /// Values outside 0 to 3 leave the previous mission text in place.
    /// </summary>
    public void SetMissionType(int type)
    {
        switch (type)
        {
            case 0:
                missionTypeText.text = "- 에그윙을 탈출시키세요 -";
                break;
            case 1:
                missionTypeText.text = "- 모든 방해물을 제거하세요 -";
                break;
            case 2:
                missionTypeText.text = "- 골든에그를 구출해 주세요 -";
                break; 
            case 3:
                missionTypeText.text = "- 지정된 블록만 파괴하세요 -";
                break;
        }
    }

    public void EventGameStart()
    {
            OnGameStartEventReq();
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Open()
    {
        base.Open();
    }

    ////////////// game.start.event
    public void OnGameStartEventReq()
    {
        string tBaseUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        System.Collections.Generic.Dictionary<string, string> tReqData = null;

        tReqData = new System.Collections.Generic.Dictionary<string, string>();

        GameStartEventReq tReq = new GameStartEventReq();

        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        // Only the EagleWing and TimeAttack modes set a method; any other mode leaves tReq.method
        // unassigned.
        if (mpMapEventMapInfoMold.mpStageMode == (int)GameDefinePF_Info.eEventStageMode.EagleWing)
        {
            tReq.method = "game.start.event";       //이벤트 맵 요구 루틴 변경
        }

        if (mpMapEventMapInfoMold.mpStageMode == (int)GameDefinePF_Info.eEventStageMode.TimeAttack)
        {
            tReq.method = "game.start.event.time";  //이벤트 맵 요구 루틴 변경
        }


        // The mode is written before the request is sent, so it is stored even when the request
        // fails.
        PlayerPrefs.SetInt("eventstagemode", mpMapEventMapInfoMold.mpStageMode);


        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tEncData = string.Empty;
        tEncData = JsonUtility.ToJson(tReq);
        tReqData.Add("data", tEncData);

        // The version field is added only when the app version equals this exact string.
        if (Application.version == "9.02")
        {
            tReqData.Add("version", Application.version);
        }

        // The response is handed to OnGameStartEventAns.
        CGameClient.GetInst().post(tBaseUrl, tReqData, this, OnGameStartEventAns);
    }

    public void OnGameStartEventAns(string tJsonString)
    {
       GameStartEventAns tAns = JsonUtility.FromJson<GameStartEventAns>(tJsonString);

        // On success the new auth token replaces the stored one, so later requests use it, and the
        // heart fields are refreshed from the server.
        if (tAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tAns.result.info.hp;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = tAns.result.info.hpRefillTimeLeft;    // 타이머 오류 해결용도.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax = tAns.result.info.hpMax;

            PlayerPrefs.SetInt("isNoChaEffect", tAns.result.info.isNoChaEffect);

            StartCoroutine(MoveGame());
        }
        else
        {
            Debug.Log(tAns.reason);
            
            CErrorMsgMold tObj = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);

            // When commonErrorMsg returns false, only "no_phone" and "lack_hp" get a message here;
            // "no_phone" also opens the event data panel.
            if (!tObj.commonErrorMsg(tAns.reason, tAns.result.title, tAns.result.msg))
            {
                if (tAns.reason == "no_phone")
                {
                    tObj.SetErrorMsg(tAns.result.msg);
                    mpMapEventMapInfoMold.mpEventData.Open();    // cert.email.req 요청 유도
                    mpMapEventMapInfoMold.mpEventData.SetData_map();    // 맵넘버표기
                }
                else if (tAns.reason == "lack_hp")
                {
                    tObj.SetErrorMsg(tAns.result.msg);
                }
            }


            // Hides the fade panel so a failed start does not leave the screen covered.
            mpPFFadeOut.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the fade, waits 0.4 seconds, resets time scale and the shared game fields for an event
    /// game, then loads LoadingScene.
    /// </summary>
    private System.Collections.IEnumerator MoveGame()
    {
        mpPFFadeOut.SetActive(true);

        yield return new WaitForSeconds(0.4f);

        Time.timeScale = 1.0f;
        CGamePlayerMgr.GetInst().mGameMode = (int)GameDefinePF_Info.eSceneLoadMode.EventGame;
        CGamePlayerMgr.GetInst().mGameScore = 0.0f;
        CGamePlayerMgr.GetInst().mEventType = (int)GameDefinePF_Info.eEventTypeName.EventMapGame;     // 이벤트 게임 진입
        CGamePlayerMgr.GetInst().mCurrentLevel = -1;        // 최초 진입했을 때 -1 값을 넣어서 0으로 만들어준다.

        SceneManager.LoadScene("LoadingScene");

        yield return null;
    }
}
