using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The clock of a stage. GameTime is the seconds left on the time missions (0, 3, 4) and the
/// battles, and the moves left on the move missions (1, 2; one per kept swap, movingDown).
/// Tick (from TimerUpdate, every frame) counts the time down while playing, sees the mission
/// done and ends the stage: a win shows the bonus and the result of the mode; time or moves run
/// out give the continue panel (Ads_Continue, ContinueCash, ContinueNo) and then the lose result.
/// Battles end on the room's answer (NetGameOver). The pause panel and the stage results leave
/// for the map (GoMap).
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer timer;

    public float GameTime;
    public int gametype;

    // 카운트다운 중 (스킬 연출 동안 false)
    public bool state = true;
    // 게임이 끝나면 false
    public bool timeState = true;

    public GameObject NoSelect;
    public GameObject Nomove;
    public GameObject ContinuePanel;
    public GameObject PausePanel;
    public GameObject WarningFrame;

    #region 결과
    public GameObject WinPanel;
    public GameObject LosePanel;
    public GameObject WinEventPanel;
    public TEST_Timer mpPlayTime;   // counts the play's seconds: the time-attack record
    public GameObject LoseEventPanel;
    public GameObject RankBattleResultPanel;
    public GameObject NetBattleResultPanel;
    public MegaStageResultManager MegaStageResult;
    #endregion

    // 남은 시간 경고(초) / 남은 이동 경고
    const int WARNING_TIME = 10;
    const int LAST_MOVES = 3;
    // 이어하기: 시간 +10초, 이동 +5회
    const int CONTINUE_TIME = 10;
    const int CONTINUE_MOVES = 5;
    const int CONTINUE_CASH = 10;

    bool isTick;
    bool isEnd;
    bool isContinued;
    int shownTime = -1;
    bool savedUseItem;

    void Awake()
    {
        timer = this;
    }

    public void TimeTick(bool on)
    {
        isTick = on;
        shownTime = -1;
    }

    public void Tick()
    {
        GameController gc = GameController.action;
        if (!isTick || isEnd || gc == null || gc.GameState != (int)GAMESTATE.GAMING)
            return;

        if (IsMissionDone())
        {
            StartCoroutine(MissionClear());
            return;
        }

        if (gc.isMovingMission)
            return;

        if (state && timeState && GameTime > 0)
        {
            GameTime -= Time.deltaTime;
            if (GameTime < 0)
                GameTime = 0;
            TimerTextReSetting();
            WarningFrame.SetActive(GameTime <= WARNING_TIME);
        }
        if (GameTime <= 0)
            StartCoroutine(TimeOver());
    }

    bool IsMissionDone()
    {
        GameController gc = GameController.action;
        switch (gc.missionType)
        {
            case 0:
                return gc.hp_time > 0 && EffectSpawner.effect.CageHp.value >= gc.hp_time;
            case 1:
                return gc.CellNotEmpty <= 0;
            case 2:
                return gc.hp_egg <= 0;
            case 3:
                return gc.hp_block <= 0;
            case 4:
                return EffectSpawner.effect.CageHp.value <= 0;
        }
        return false;
    }

    /// <summary>
    /// Mission done: the next area of a mega stage, or the end of the stage: left moves become
    /// bonus blocks (StartCoroutine_FinishBlock, which calls Win), left seconds become score
    /// (TimeBonus) on the time missions 0 and 3.
    /// </summary>
    IEnumerator MissionClear()
    {
        GameController gc = GameController.action;
        isEnd = true;
        WarningFrame.SetActive(false);
        gc.missionclear.SetActive(true);

        if (gc.isMegaStage && gc.stageStep + 1 < CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.areaList.Length)
        {
            EffectSpawner.effect.isGameSet = true;
            yield return new WaitForSeconds(1.0f);
            gc.missionclear.SetActive(false);
            gc.stageStep++;
            isEnd = false;
            gc.NextStepMegaStage(gc.stageStep);
            gc.MegeStageMissionSetting();
            yield break;
        }

        gc.StartCoroutine_FinishBlock();
        if (gc.missionType == 0 || gc.missionType == (int)MissionType.BLOCK_MISSION)
        {
            yield return gc.StartCoroutine("TimeBonus");
            Win();
        }
    }

    /// <summary>
    /// Time or moves are gone. Once the board is at rest the mission gets a last look; then a
    /// battle asks the room for the result and a stage offers the continue panel, once.
    /// </summary>
    IEnumerator TimeOver()
    {
        GameController gc = GameController.action;
        isEnd = true;
        gc.useItem = true;
        while (!Supporter.sp.isSettled)
            yield return null;
        yield return new WaitForSeconds(0.3f);

        if (IsMissionDone())
        {
            gc.useItem = false;
            StartCoroutine(MissionClear());
            yield break;
        }

        WarningFrame.SetActive(false);
        if (gc.missionType >= 5)
        {
            gc.GameState = 2;
            gc.isMoving = false;
            gc.CancelBlockEnemy();
            if (gc.inGameMode == (int)GameController.GameMode.RANKBATTLE && CGamePlayerMgr.GetInst().BattleGameMode == (int)GameController.BattleGameMode.RANKBOT)
            {
                gc.mpRankBattleBotAi.SetActive(false);
                NetGameOver();
            }
            else
                NodeGameRoomSocketEmitter.stGameRoomNodeSocketEmitterObj.GameSave_Emit();
            yield break;
        }

        gc.GameState = (int)GAMESTATE.OVER;
        NoSelect.SetActive(true);
        if (!isContinued)
        {
            gc.isContinuePanel = true;
            ContinuePanel.SetActive(true);
        }
        else
            Lose();
    }

    /// <summary>
    /// One move spent. With none left the stage ends (the last swap made at 0).
    /// </summary>
    public void movingDown()
    {
        if (isEnd)
            return;
        if (GameTime > 0)
        {
            GameTime--;
            MovingTextShowUp((int)GameTime);
            if (GameTime <= LAST_MOVES)
                GameController.action.LastPangOpen();
            return;
        }
        StartCoroutine(TimeOver());
    }

    public void MovingTextShowUp(int count)
    {
        GameController.action.TimerTextShowUp(count);
    }

    public void TimerTextReSetting()
    {
        int t = (int)(GameTime + 0.999f);
        if (t == shownTime)
            return;
        shownTime = t;
        GameController.action.TimerTextShowUp(t);
    }

    /// <summary>
    /// Next mega area: the limit of the new mission.
    /// </summary>
    public void TimerReset()
    {
        GameTime = GameController.action.mission_time_moving;
        gametype = GameController.action.missionType;
        shownTime = -1;
        TimerTextReSetting();
    }

    #region 일시정지
    public void Pause()
    {
        GameController gc = GameController.action;
        if (gc.GameState != (int)GAMESTATE.GAMING)
            return;
        gc.GameState = (int)GAMESTATE.PAUSE;
        savedUseItem = gc.useItem;
        gc.useItem = true;
        PausePanel.SetActive(true);
    }

    public void Resume()
    {
        GameController gc = GameController.action;
        if (gc.GameState != (int)GAMESTATE.PAUSE)
            return;
        gc.GameState = (int)GAMESTATE.GAMING;
        gc.useItem = savedUseItem;
        PausePanel.SetActive(false);
    }
    #endregion

    #region 이어하기
    /// <summary>
    /// A watched ad gives 10 more seconds (missions 0 and 3) or 5 more moves.
    /// </summary>
    public void Ads_Continue()
    {
        GameController gc = GameController.action;
        if (gametype == 0 || gametype == 3)
            GameTime += CONTINUE_TIME;
        else
            GameTime += CONTINUE_MOVES;
        isContinued = true;
        LosePanelOff();
        gc.LastPangClose();
        NoSelect.SetActive(false);
        gc.useItem = false;
        gc.GameState = (int)GAMESTATE.GAMING;
        shownTime = -1;
        TimerTextReSetting();
        isEnd = false;
    }

    /// <summary>
    /// Continue for cash: the server takes the cash (resurrection.do), then as after an ad.
    /// </summary>
    public void ContinueCash()
    {
        CGamePlayerMgr mgr = CGamePlayerMgr.GetInst();
        if (mgr.mLoginAns.result.info.cashPoint < CONTINUE_CASH)
        {
            GameController.action.mpContinuCashPanel.SetActive(true);
            return;
        }
        ResurrectionDoReq req = new ResurrectionDoReq();
        req.method = "resurrection.do";
        req.pid = mgr.mLoginAns.result.info.id;
        req.zone = mgr.mZoneAns.result.zone;
        req.auth = mgr.mLoginAns.auth;
        System.Collections.Generic.Dictionary<string, string> sendDatas = new System.Collections.Generic.Dictionary<string, string>();
        sendDatas.Add("data", JsonUtility.ToJson(req));
        CGameClient.GetInst().post(mgr.mZoneAns.result.apiUrl, sendDatas, this, OnResurrectionDoAns);
    }

    public void OnResurrectionDoAns(string tJsonString)
    {
        ResurrectionDoAns ans = JsonUtility.FromJson<ResurrectionDoAns>(tJsonString);
        if (ans.status != "ok")
            return;
        CGamePlayerMgr.GetInst().mLoginAns.auth = ans.auth;
        CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint = ans.result.info.cashPoint;
        SoundController.Sound.BuyContinue();
        Ads_Continue();
    }

    /// <summary>
    /// No continue: the lose result.
    /// </summary>
    public void ContinueNo()
    {
        LosePanelOff();
        Lose();
    }

    public void LosePanelOff()
    {
        ContinuePanel.SetActive(false);
        GameController.action.isContinuePanel = false;
    }

    public void CloseWarningFrame()
    {
        WarningFrame.SetActive(false);
    }
    #endregion

    #region 결과
    /// <summary>
    /// The win result of the mode.
    /// </summary>
    public void Win()
    {
        GameController gc = GameController.action;
        isEnd = true;
        gc.GameState = (int)GAMESTATE.OVER;
        gc.useItem = true;
        NoSelect.SetActive(true);
        if (gc.inGameMode == (int)GameController.GameMode.STAGE)
            WinPanel.SetActive(true);
        else if (gc.inGameMode == (int)GameController.GameMode.EVENTSTAGE)
        {
            // The time-attack record; WinEventUI.Start saves it, so it is set before the panel opens.
            WinEventPanel.GetComponent<WinEventUI>().eventTimeScore = mpPlayTime.timer;
            WinEventPanel.SetActive(true);
        }
        else if (gc.inGameMode == (int)GameController.GameMode.MEGASTAGE)
            MegaStageResult.SetResult(1, gc.missionType);
        else
            NetGameOver();
    }

    void Lose()
    {
        GameController gc = GameController.action;
        isEnd = true;
        gc.GameState = (int)GAMESTATE.OVER;
        NoSelect.SetActive(true);
        if (gc.inGameMode == (int)GameController.GameMode.STAGE)
            LosePanel.SetActive(true);
        else if (gc.inGameMode == (int)GameController.GameMode.EVENTSTAGE)
            LoseEventPanel.SetActive(true);
        else if (gc.inGameMode == (int)GameController.GameMode.MEGASTAGE)
            MegaStageResult.SetResult(0, gc.missionType);
    }

    /// <summary>
    /// End of a battle: the online result (BATTLE) or the rank result (RANKBATTLE).
    /// </summary>
    public void NetGameOver()
    {
        isEnd = true;
        state = false;
        NoSelect.SetActive(true);
        if (GameController.action.inGameMode == (int)GameController.GameMode.RANKBATTLE)
            RankBattleResultPanel.SetActive(true);
        else
            NetBattleResultPanel.SetActive(true);
    }

    /// <summary>
    /// Out of the stage (the pause panel, the stage and event results): the map behind the
    /// loading scene, half a second after the fade starts, as the battle results go to the lobby.
    /// An event stage's map opens its event again (eventstagepopup).
    /// </summary>
    public void GoMap()
    {
        Invoke("LoadMap", 0.5f);
    }

    void LoadMap()
    {
        MusicController.Music.BG_menu();
        CGamePlayerMgr.GetInst().targetScene = "MapSelectScene";
        SceneManager.LoadScene("LoadingScene_map");
    }
    #endregion
}
