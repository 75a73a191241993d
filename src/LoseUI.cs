/*
 * Saves a lost stage to the server as soon as the lose screen starts, then updates local player
 * data from the reply. SaveData builds a GameSaveReq from the zone and login data held by
 * CGamePlayerMgr, serializes it to JSON, keeps a plain copy in PlayerPrefs, encrypts it and posts
 * it to the zone's API URL. The reply comes back to OnGameSaveAns. On "ok" it stores the new auth
 * and skill data, clears the pending PlayerPrefs copies, applies any returned stage records, shows
 * the level and enables the lose buttons. Any other status opens an error message prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoseUI : MonoBehaviour {
    public Text currentLevel;
    int playerScore; // 보유 점수
    int star; // 별 수

    public Button[] LoseButtons; // 0:광고, 1:충전
    public GameObject tip;

	/// <summary>
	/// The save request goes out once per screen. LoseButtons are made interactable only in the
	/// success path of the reply, so after a failed save they keep the state the scene gave them.
	/// </summary>
	void Start () {
        // 서버에 데이터 업데이트
        SaveData();
    }

    #region 갱신
    /// <summary>
    /// Keeps the higher of the given score and the stored score for the current level, writing it
    /// back into mapDataList. currentLevel is 1-based, so level 3 reads index 2. With 500 stored, a
    /// score of 700 stores and returns 700, while a score of 300 returns 500.
    /// </summary>
    int getBestScore(int score)
    {
        int pickScore;
        if (score > CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score)
        {
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score = score;
        }
        pickScore = CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel - 1].score;

        return pickScore;
    }
    #endregion
    #region 갱신
    void SaveData()
    {
        string URL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> sendDatas = null;
        sendDatas = new Dictionary<string, string>();

        GameSaveReq tSaveReq = new GameSaveReq();
        tSaveReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tSaveReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tSaveReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tSaveReq.stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        // isClear is always sent as 0 from this screen.
        tSaveReq.isClear = 0;
        tSaveReq.skill = CGamePlayerMgr.GetInst().SkillToString();
        tSaveReq.coupon = 0;
        // The score sent is the current game's mGameScore, not the stored best score.
        tSaveReq.score = CGamePlayerMgr.GetInst().mGameScore;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tSaveReq);

        AES aes256 = new AES();

        //데이터 암호화 후 서버 전송
        PlayerPrefs.SetString("SaveData", tJsonString);
        // Only the encrypted string, keyed with mPass, is sent, under the "data" field.
        tJsonString = aes256.AESEncrypt256(tJsonString, CGamePlayerMgr.GetInst().mPass);
        sendDatas.Add("data", tJsonString);

        // The version field is added only when the app version equals this exact string. Otherwise
        // "data" is the only field sent.
        if (Application.version == "9.02")
        {
            sendDatas.Add("version", Application.version);
        }

        // The reply JSON is passed to OnGameSaveAns.
        CGameClient.GetInst().post(URL, sendDatas, this, OnGameSaveAns);
    }

    public void OnGameSaveAns(string tJsonString)
    {
        GameSaveAns tAns = JsonUtility.FromJson<GameSaveAns>(tJsonString);

        // This runs before the status check, so it happens on error replies too.
        EffectSpawner.effect.initChickencount();

        if (tAns.status == "ok")
        {
            // Each successful reply carries an auth value, and later requests read it from
            // mLoginAns.
            CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.skill = tAns.result.info.skill;
            // Both pending keys are cleared only here, after the server accepted the save.
            // CreateSkillDIC is called only after the skill field has been replaced from the
            // reply.
            PlayerPrefs.DeleteKey("SaveData");
            PlayerPrefs.DeleteKey("skill");
            CGamePlayerMgr.GetInst().CreateSkillDIC();

            //기록 갱신시
            if (tAns.result.isScore == 1)
            {
                // The record level is 1-based, so level 5 updates mapDataList[4]. A record is
                // applied only when isScore is 1.
                int nTempLevel = tAns.result.mapData.level - 1;
                int nTempScore = tAns.result.mapData.score;
                int nTempIsLock = tAns.result.mapData.isLock;
                int nTempStar = tAns.result.mapData.star;

                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].score = nTempScore;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].isLock = nTempIsLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].star = nTempStar;


            }

            //클리어 후
            if (tAns.result.isNextStageOpen == 1)
            {
                // When the next stage opens, challengeLevel and the next stage's record
                // (mapDataNext) are copied in, using the same 1-based to index conversion.
                CGamePlayerMgr.GetInst().mLoginAns.result.info.challengeLevel = tAns.result.info.challengeLevel;
                int nTempLevel = tAns.result.mapDataNext.level - 1;
                int nTempScore = tAns.result.mapDataNext.score;
                int nTempIsLock = tAns.result.mapDataNext.isLock;
                int nTempStar = tAns.result.mapDataNext.star;

                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].score = nTempScore;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].isLock = nTempIsLock;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.mapDataList[nTempLevel].star = nTempStar;

            }



            // Shows currentLevel, which this handler does not change.
            currentLevel.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel.ToString();

            buttonActive();
            // Sends an analytics event labelled "<level> Stage", "Result", "Lose".
            SA.Analytics.Google.Manager.Client.SendEventHit(CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel + " Stage", "Result", "Lose", 1);
        }
        //오류 처리
        else
        {
            // On any status other than "ok", auth, skills and PlayerPrefs are left untouched and
            // the reason and result go to a new error message object.
            Debug.Log(tAns.reason);
            CErrorMsgMold tMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tMold.SetErrorMsgSave(tAns.reason, tAns.result);
        }
    }
    #endregion

    /// <summary>
    /// Needs at least two entries in LoseButtons.
    /// </summary>
    void buttonActive()
    {
        LoseButtons[0].interactable = true;
        LoseButtons[1].interactable = true;
    }
    public void TipOpen()
    {
        // On every tenth level (10, 20, …) the first tip child is shown. On other levels
        // Random.Range with int bounds excludes the upper bound, so 4 children give indices 0 to
        // 3, and child 0 can also be picked. Tips shown earlier are not hidden here.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel % 10 == 0)
        {
            tip.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            tip.transform.GetChild(Random.Range(0, tip.transform.childCount)).gameObject.SetActive(true);
        }
    }
}
