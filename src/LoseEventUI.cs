/*
 * Reports a lost stage to the game server and enables the losing screen's buttons when the reply
 * comes back. Both save paths build a request from the zone and login answers held by
 * CGamePlayerMgr. They serialize it to JSON, AES-encrypt it with mPass and post it through
 * CGameClient, whose handler receives the reply string. The event path takes its method name from
 * the "eventstagemode" preference. On success, the regular path copies the returned auth, skills
 * and map data back into the shared login answer, where map entries are indexed by level minus
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Losing screen for event stages. Start sends the event save, and the retry buttons are enabled
/// once the server answers; a failed answer also shows its error.
/// </summary>
public class LoseEventUI : MonoBehaviour
{
    public Text currentLevel;
    int playerScore;
    int star;
    /// <summary>
    /// Only indexes 0 and 1 are read, so the array needs at least two slots.
    /// </summary>
    public UnityEngine.UI.Button[] LoseButtons;

    /// <summary>
    /// Each child of this object is one tip panel that TipOpen can switch on.
    /// </summary>
    public GameObject tip;

    void Start()
    {
        // Start runs once, so one save request goes out per losing screen, and the buttons are
        // enabled only from the reply handler.
        EventSaveData();


    }
    /// <summary>
    /// Keeps the higher score for the current level's entry at index currentLevel - 1. For example,
    /// at level 3 with 300 stored, a score of 500 stores and returns 500, while 200 leaves 300 and
    /// returns 300.
    /// </summary>
    int getBestScore(int score)
    {
        if (score > CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score = score;
        }
        return CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score;
    }
    private void EventSaveData()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;


        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>();

        GameSaveEventReq GameSaveEventReqData = new GameSaveEventReq();
        GameSaveEventReqData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        GameSaveEventReqData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        GameSaveEventReqData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        // The stage is reported as not cleared on this losing path.
        GameSaveEventReqData.isClear = 0;

        // Mode 0 selects the plain event save and mode 1 the timed one; any other value sets
        // neither method name.
        if (PlayerPrefs.GetInt("eventstagemode",0) == 0)
        {
            GameSaveEventReqData.method = "game.save.event";
        }
        if (PlayerPrefs.GetInt("eventstagemode",0) == 1)
        {
            GameSaveEventReqData.method = "game.save.event.time";
        }

        GameSaveEventReqData.skill = CGamePlayerMgr.GetInst().EventSkillToString();
        GameSaveEventReqData.score = CGamePlayerMgr.GetInst().mGameScore;


        string data = string.Empty;
        data = JsonUtility.ToJson(GameSaveEventReqData);




        // The JSON body goes out only in encrypted form, keyed with the player's mPass, under the
        // single "data" form field.
        AES aes = new AES();
        data = aes.AESEncrypt256(data, CGamePlayerMgr.GetInst().mPass);


        dic.Add("data", data);

        // The version field is added only when the app version string matches this value exactly.
        if (Application.version == "9.02")
        {
            dic.Add("version", Application.version);
        }

        // The reply arrives later through OnGameSaveEventAns, not as a return value.
        CGameClient.GetInst().post(url, dic, this, new CGameClient.DataHandler(this.OnGameSaveEventAns));


    }
    public void OnGameSaveEventAns(string tJsonString)
    {
        var rs = JsonUtility.FromJson<GameSaveEventAns>(tJsonString);
        // On any other status the error popup is shown and the buttons are still enabled, as in
        // WinEventUI.
        if (rs.status == "ok")
        {
            buttonActive();

        }
        else
        {
            CErrorMsgMold tPF = Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tPF.SetErrorMsgGameSaveEvent(rs.reason, rs.result);
            buttonActive();
        }
    }

    /// <summary>
    /// Regular-stage counterpart of EventSaveData: it also sends the stage number and a coupon of
    /// 0, uses SkillToString, and is answered by OnGameSaveAns.
    /// </summary>
    void SaveData()
    {


        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;


        Dictionary<string, string> dic = null;
        dic = new Dictionary<string, string>();

        GameSaveReq GameSaveReqData = new GameSaveReq();
        GameSaveReqData.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        GameSaveReqData.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        GameSaveReqData.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        GameSaveReqData.stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        GameSaveReqData.isClear = 0;
        GameSaveReqData.skill = CGamePlayerMgr.GetInst().SkillToString();
        GameSaveReqData.coupon = 0;
        GameSaveReqData.score = CGamePlayerMgr.GetInst().mGameScore;


        string data = string.Empty;
        data = JsonUtility.ToJson(GameSaveReqData);




        AES aes = new AES();
        data = aes.AESEncrypt256(data, CGamePlayerMgr.GetInst().mPass);


        dic.Add("data", data);

        if (Application.version == "9.02")
        {
            dic.Add("version", Application.version);
        }

        CGameClient.GetInst().post(url, dic, this, new CGameClient.DataHandler(this.OnGameSaveAns));


    }
    public void OnGameSaveAns(string tJsonString)
    {
        var rs = JsonUtility.FromJson<GameSaveAns>(tJsonString);
        // The chicken count is reset before the status check, so it happens on every reply.
        EffectSpawner.effect.initChickencount();

        if (rs.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = rs.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = rs.result.info.skill;


            // Locally stored save and skill data are cleared only after the server accepts the
            // save, and the skill dictionary is then rebuilt.
            PlayerPrefs.DeleteKey("SaveData");
            PlayerPrefs.DeleteKey("skill");

            //스킬 최초 세팅
            CGamePlayerMgr.GetInst().CreateSkillDIC();



            if (rs.result.isScore == 1)
            {
                // Server levels are 1-based; a returned level of 5 updates mapDataList[4].
                int index = rs.result.mapData.level - 1;
                int score = rs.result.mapData.score;
                int isLock = rs.result.mapData.isLock;
                int star = rs.result.mapData.star;

                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index].score = score;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index].isLock = isLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index].star = star;
            }

            // When the next stage opens, its entry and challengeLevel are refreshed too.
            if (rs.result.isNextStageOpen == 1)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel = rs.result.info.challengeLevel;
                int index2 = rs.result.mapDataNext.level - 1;
                int score2 = rs.result.mapDataNext.score;
                int isLock2 = rs.result.mapDataNext.isLock;
                int star2 = rs.result.mapDataNext.star;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index2].score = score2;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index2].isLock = isLock2;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[index2].star = star2;
            }

            // The label shows the event stage number, not currentLevel.
            currentLevel.text = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage.ToString();
            buttonActive();


            SA.Analytics.Google.Manager.Client.SendEventHit(CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel + " Stage", "Result", "Lose", 1, false);
        }
        else
        {
            // On this failure path the buttons are not enabled, unlike in OnGameSaveEventAns.
            Debug.Log(rs.reason);
            CErrorMsgMold Msg = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            Msg.SetErrorMsgSave(rs.reason, rs.result);

        }
    }

    void buttonActive()
    {
        
        // Unity's null check also skips a button that is unassigned or destroyed.
        if (LoseButtons[0])
        {
            LoseButtons[0].interactable = true;
        }
        if (LoseButtons[1])
        {
            LoseButtons[1].interactable = true;
        }

        
    }

    public void TipOpen()
    {
        // On every tenth level (10, 20, …), the first tip is always shown.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10 == 0)
        {
            tip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            // The integer Random.Range excludes its maximum, so with 4 children an index from 0 to
            // 3 is picked.
            tip.transform.GetChild(Random.Range(0, tip.transform.childCount)).gameObject.SetActive(true);
        }
    }
}
