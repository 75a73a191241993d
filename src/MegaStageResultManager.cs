/*
 * Drives the mega-stage result screen. On a win it packs PlayerPrefs counters and the score into a
 * GameSaveMegaStageReq, serializes it to JSON, AES-encrypts it with the player's key, and posts
 * it. The answer's winState then selects which of four panels is activated and filled. A mission
 * failure skips the server and fills the mission-lose panel from local player data. Home and
 * Restart fade out, switch to menu music and load the map loading scene, and Restart also stores
 * replay flags in PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using Facebook.Unity;



public class MegaStageResultManager : MonoBehaviour {

    public CMegaWinPanel mpWinPanel;
    public CMegaLosePanel mpLosePanel;
    public CMegaWinKeepPanel mpWinKeepPanel;
    public CMegaWinRecordPanel mpWinRecordPanel;

    public CMegaMissionLosePanel mpMissionLosePanel;

    /// <summary>
    /// Public string copies of the server answer; only _winState and _score are assigned in this
    /// class.
    /// </summary>
    public string _winState; //승리여부
    public string _winnerRecordPrev;
    public string _myRecordPrev;
    public string _winnerRecord;
    public string _myRecord;

    public string _score;


    public GameObject fadeoutPanel;

    int moveCnt; // 네트워크에 전달할 패킷용
    int touchCnt; // 네트워크에 전달할 패킷용
    int leftMove; // 네트워크에 전달할 패킷용
    int leftTime; // 네트워크에 전달할 패킷용
    float b; // 네트워크에 전달할 패킷용 - Score 값과 일치

    /// <summary>
    /// isWin 1 goes through the server. Any other value, such as 0 or 2, is handled as a mission
    /// failure, with missiontype choosing the title sprite.
    /// </summary>
    public void SetResult(int isWin, int missiontype = 0) // 메가스테이지 결과 표시 화면
    {
        gameObject.SetActive(true);
        if(isWin==1)
        {
            OnGameSaveMegaStageReq(isWin);
            
        }
        else //미션실패
        {
            MissionLoseSet(missiontype);
        }

    }


    /// <summary>
    /// Runs first in the request builder. Missing PlayerPrefs keys default to 0, and b copies the
    /// score at this moment so that it equals req.score.
    /// </summary>
    private void setting()
    {
        moveCnt = PlayerPrefs.GetInt("moveCnt", 0);
        touchCnt = PlayerPrefs.GetInt("touchCnt", 0);
        leftMove = PlayerPrefs.GetInt("leftMove", 0);
        leftTime = PlayerPrefs.GetInt("leftTime", 0);

        b = CGamePlayerMgr.GetInst().mGameScore; // 이 게임의 최종 스코어 결과

    }

    void OnGameSaveMegaStageReq(int isWin = 0)
    {
        setting();

        // The endpoint comes from the zone answer, so CGamePlayerMgr must already hold mZoneAns
        // and mLoginAns before a win is reported.
        string apiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> parameters = null;

        ////////////////////////////////////////////////////////////////////////////////
        parameters = new Dictionary<string, string>();

        ////////////////////////////////////////////////////////////////////////////////
        GameSaveMegaStageReq req = new GameSaveMegaStageReq();
        req.method = "game.save.event.mega";
        req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        req.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        req.isClear = isWin;
        req.score = CGamePlayerMgr.GetInst().mGameScore;    // 획득 점수
        req.b = b;   // Score 값과 일치
        req.moveCnt = moveCnt; // 이동 횟수
        req.leftMove = leftMove; // 남은 movecount
        req.leftTime = leftTime; // 남은 시간
        req.touchCnt = touchCnt; // 터치 횟수
        req.sArray = GameController.action.ToArrayS(); // 마침 시점
        req.skill = CGamePlayerMgr.GetInst().MegaStageSkillToString();
        string jsonString = string.Empty;
        jsonString = JsonUtility.ToJson(req);

        AES aes = new AES(); // 클라이언트 전송 시 API로 암호화
        // The whole request, auth included, travels as one AES-256 string encrypted with mPass
        // under the data key.
        jsonString = aes.AESEncrypt256(jsonString, CGamePlayerMgr.GetInst().mPass);

        parameters.Add("data", jsonString);

        // The version parameter is added only when the app version equals this exact string; for
        // any other version the post carries only data.
        if (Application.version == "9.02")
        {
            parameters.Add("version", Application.version);
        }

        ////////////////////////////////////////////////////////////////////////////////
        CGameClient.GetInst().post(apiUrl, parameters, this, OnGameSaveMegaStageAns);
    }

    /// <summary>
    /// Callback for the post. On status ok, winState values 1 to 4 each select one panel; the ifs
    /// are independent, but at most one matches because winState holds a single value. An
    /// unrecognised winState shows no panel.
    /// </summary>
    void OnGameSaveMegaStageAns(string tJsonString)
    {
        GameSaveMegaStageAns ans = JsonUtility.FromJson<GameSaveMegaStageAns>(tJsonString);

        if (ans.status.Equals("ok"))
        {
            _winState = ans.result.winState;
            _score = ans.result.score;

            if (_winState.Equals("1")) //1등
            {
                mpWinPanel.SetResult_Win();
                mpWinPanel.SetCurrentMaster(ans.result.winnerRecord);
                mpWinPanel.SetExMaster(ans.result.winnerRecordPrev);
            }

            // winState 2 shows the lose panel with the current master, plus the player's character
            // and nickname from login data paired with the answer's score and rank.
            if (_winState.Equals("2"))
            {
                mpLosePanel.SetResult_Lose();
                mpLosePanel.SetCurrentMaster(ans.result.winnerRecord);
                mpLosePanel.SetMyInfo(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId, CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName, ans.result.score, ans.result.myRecord.rank);

            }

            if (_winState.Equals("3")) //새 갱신
            {
                mpWinRecordPanel.SetResult_WinRecord();
                mpWinRecordPanel.SetNewScoreInfo(ans.result.winnerRecord);
                mpWinRecordPanel.SetExScoreInfo(ans.result.winnerRecordPrev);
            }

            if (_winState.Equals("4")) // 타이틀 유지
            {
                mpWinKeepPanel.SetResult_WinKeep();
                mpWinKeepPanel.SetCurrentScoreInfo(ans.result.winnerRecord);
                // The second slot is also filled from winnerRecord, here paired with the answer's
                // score field rather than the winner's own score.
                mpWinKeepPanel.SetExScoreInfo(ans.result.winnerRecord.selectedCharacterId, ans.result.winnerRecord.nickName, ans.result.score);
            }

        }
        else if(ans.reason.Equals("no_isClear"))
        {
            // Only this reason is logged. Any other failure shows nothing, and the result screen
            // stays active with no panel filled.
            Debug.Log("미션을 도중에 실패");
        }

   }

    /// <summary>
    /// Fills the mission-lose panel from local data only: character id and nickname from the login
    /// answer, and mGameScore passed through ToString, so 1500f shows as 1500.
    /// </summary>
    public void MissionLoseSet(int missiontype)
    {
        mpMissionLosePanel.SetResult_LoseMission();

        mpMissionLosePanel.SetCurrentScoreInfo(CGamePlayerMgr.GetInst().mLoginAns.result.info.selectedCharacterId,
            CGamePlayerMgr.GetInst().mLoginAns.result.info.nickName, CGamePlayerMgr.GetInst().mGameScore.ToString());

        mpMissionLosePanel.SetLoseMission(missiontype); //미션실패화면 구현
        

    }


    /// <summary>
    /// Both buttons play the click sound and hand off to a coroutine, so the fade panel appears
    /// before the scene changes.
    /// </summary>
    public void Click_Home()
    {
        SoundController.Sound.Click();

        StartCoroutine(LoadMain());
    }

    public void Click_ReStart()
    {
        SoundController.Sound.Click();
        StartCoroutine(LoadMapScene());
    }


    IEnumerator LoadMain()
    {

        // Home sets the replay flag to 0, while Restart sets it to 1 along with an area.
        PlayerPrefs.SetInt("ismegastagereplay", 0);

        fadeoutPanel.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        MusicController.Music.BG_menu();

        CGamePlayerMgr.GetInst().targetScene = "MegaDralelorStage"; // 로딩화면 -> 원래 맵화면 세팅
        SceneManager.LoadScene("LoadingScene_map"); // 로딩화면

    }

    IEnumerator LoadMapScene()
    {
        // The area is read before the wait from the first entry of areaList, so that list must
        // hold at least one entry.
        int area = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList[0].area;

        fadeoutPanel.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        MusicController.Music.BG_menu();

        // The flag and area are written after the half-second fade, just before the loading scene
        // is requested.
        PlayerPrefs.SetInt("ismegastagereplay", 1);
        PlayerPrefs.SetInt("ismegastagereplay_area", area);

        CGamePlayerMgr.GetInst().targetScene = "MegaDralelorStage"; // 로딩화면 -> 원래 맵화면 세팅
        SceneManager.LoadScene("LoadingScene_map"); // 로딩화면
    }
}
