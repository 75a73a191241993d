/*
 * Detail panel for one mega stage area. SetStageInfo sets the area's sprites, shows the panel and
 * sends two requests. The stage answer is stored on the shared player manager and then triggers
 * the manager's own stage request; the ranking answer rebuilds the ranking rows.
 * OnGameStartMegaReq asks the server to start a game for the area. On success it copies the heart
 * values and loads the game scene after a fade; a "no_area" reason instead opens a panel whose
 * confirm button clears the score and retries the start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class CPlanetStagePanel : MonoBehaviour
{
    /// <summary>
    /// Start reassigns this to the panel's own object, so 닫기 hides the panel itself.
    /// </summary>
    public GameObject 맵정보창;

    public Image mpPlanetName;
    public Image mpBossImage;

    public GameObject mpContent;
    /// <summary>
    /// Assigned only in SetStageInfo; 닫기 and the ranking answer both use it, so SetStageInfo must
    /// run first.
    /// </summary>
    private Transform mpContent_Transform;

    public PFMegaRankItem myRank;

    List<GetMegaStageRankAns.RankingList> mpPFMegaRankItemList;
    public CMegaDralelorStageManager megaManager;
    public int thisArea;
    public Sprite[] mpAreaTitleSprite;

    public GameObject mpPFFadeOut;
    public GameObject mpNoMaster;

    public int mClosedate;
    public Text mpRemainTime;
    public Text mpEventId;
    private Coroutine co_StartCloseTime;

    public GameObject scoreGiveUpPanel;
    /// <summary>
    /// Event stage id from the last stage answer this panel received; sent when giving up a score.
    /// </summary>
    private int curStageId;
    private int curArea = 0;

    void Start()
    {
        맵정보창 = this.gameObject;
    }

    public void 닫기()
    {
        SoundController.Sound.Click();
        // Destroy takes effect at the end of the frame, so the children stay in place and
        // GetChild(i) stays valid through the loop.
        int tChildCount = mpContent_Transform.childCount;
        if (tChildCount > 0)
        {
            for (int i = 0; i < tChildCount; i++)
            {
                Destroy(mpContent_Transform.GetChild(i).gameObject);
            }
        }
        // Resets the stored area to 0 on close; a successful game start sets it to this panel's
        // area.
        CGamePlayerMgr.GetInst().mGetMegaStageArea = 0;
        맵정보창.SetActive(false);
    }

    /// <summary>
    /// The area is 1-based; both sprite arrays are read at index area minus one.
    /// </summary>
    public void SetStageInfo(int area)
    {
        thisArea = area;
        mpPlanetName.sprite = megaManager.mpPlanetsSprite[area - 1];
        mpContent_Transform = mpContent.transform;
        mpBossImage.sprite = mpAreaTitleSprite[area - 1];

        맵정보창.SetActive(true);
        OnSetStageReq(area);
        OnMegaStageRankingReq(area);
    }

    #region Reqs
    /// <summary>
    /// 스테이지 배너들(3일 남았다던가) Req
    /// </summary>
    private void OnSetStageReq(int thisArea)
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        GetStageMegaReq tReq = new GetStageMegaReq();

        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.method = "event.get.stage.mega";
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.area = thisArea;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, OnSetStageAns);
    }
    private void OnSetStageAns(string tJsonString)
    {
        CGamePlayerMgr.GetInst().mGetStageMegaAns = JsonUtility.FromJson<GetStageMegaAns>(tJsonString);
        // Read before the status check, so it is taken from every answer.
        curStageId = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.id;
        if (CGamePlayerMgr.GetInst().mGetStageMegaAns.status.Equals("ok"))
        {
            CGamePlayerMgr.GetInst().CreateMegaStageSkillDIC();

            mClosedate = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.closedate;
            mpEventId.text = "시즌 " + CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.id + " - 남은시간";
            // The panel sets its own season label, then has the manager send its stage request,
            // whose answer restarts the manager's countdown.
            megaManager.OnSetStageReq(thisArea);
        }
        else
        {
            Debug.Log(CGamePlayerMgr.GetInst().mGetStageMegaAns.reason);
        }
    }

    /// <summary>
    /// 행성 순위
    /// </summary>
    private void OnMegaStageRankingReq(int area)
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        GetMegaStageRankReq tReq = new GetMegaStageRankReq();

        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.method = "ranking.my.eventStageMega";
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        // Taken from the stage answer the player manager already holds at send time, so a stage
        // answer must have been stored before; the manager stores one when an area is selected at
        // scene start.
        tReq.eventStageId = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.id;
        tReq.area = area;
        thisArea = area;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, OnMegaStageRankingAns);
    }

    /// <summary>
    /// On "ok", old rows are destroyed, one row is created per ranking entry along with its area
    /// prize, and the no-master notice is shown when the list is empty. The player's own rank
    /// always comes from my[0], so that array must hold at least one entry.
    /// </summary>
    private void OnMegaStageRankingAns(string tJsonString)
    {
        GetMegaStageRankAns tAns = JsonUtility.FromJson<GetMegaStageRankAns>(tJsonString);
        if (tAns.status.Equals("ok"))
        {
            int tChildCount = mpContent_Transform.childCount;
            int i;
            if (tChildCount > 0)
            {
                for (i = 0; i < tChildCount; i++)
                {
                    Destroy(mpContent_Transform.GetChild(i).gameObject);
                }
            }


            int tLeng = tAns.result.rankingList.Length;

            // The prize entry for this area from the stored stage answer; thisArea is 1-based.
            var tarea = CGamePlayerMgr.GetInst().mGetStageMegaAns.result.eventStage.urlPrize[thisArea - 1];

            if (tLeng > 0)
            {
                mpPFMegaRankItemList = new List<GetMegaStageRankAns.RankingList>();
                mpPFMegaRankItemList.Clear();
                mpPFMegaRankItemList = new List<GetMegaStageRankAns.RankingList>();
                for (int j = 0; j < tLeng; j++)
                {
                    mpPFMegaRankItemList.Add(tAns.result.rankingList[j]);
                }

                if (mpPFMegaRankItemList.Count > 0)
                {
                    mpNoMaster.SetActive(false);
                    for (int j = 0; j < tLeng; j++)
                    {
                        PFMegaRankItem tPFMegaRankItem = Instantiate(CGamePFDataMgr.GetInst().mPFMegaRankItem);
                        tPFMegaRankItem.transform.SetParent(mpContent_Transform);
                        // The content height is 130 per row, so 4 rows give 520; it is set again
                        // on every pass with the same value.
                        mpContent_Transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 130 * tLeng);
                        tPFMegaRankItem.SetRankData(mpPFMegaRankItemList[j], tarea);
                    }
                }
                else
                {
                    mpNoMaster.SetActive(true);
                }
            }
            else
            {
                mpNoMaster.SetActive(true);
            }

            myRank.gameObject.SetActive(true);
            myRank.SetMyRankData(tAns.result.my[0], tarea);
        }
        else
        {
            Debug.Log(tAns.reason);
        }
    }

    /// <summary>
    /// The start request uses the area last set by SetStageInfo or the ranking request.
    /// </summary>
    public void OnGameStartMegaReq()
    {
        SoundController.Sound.StartInMapInfo();

        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        GameStartMegaReq tReq = new GameStartMegaReq();

        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.area = thisArea;
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, OnGameStartMegaAns);
    }

    private void OnGameStartMegaAns(string tJsonString)
    {
        GameStartMegaAns ans = JsonUtility.FromJson<GameStartMegaAns>(tJsonString);

        // On success the heart values from the answer replace those in the login info, and the
        // area is stored so later code can see which area is being played.
        if (ans.status.Equals("ok"))
        {
            //하트도 깎여줌!!
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = ans.result.info.hp;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = ans.result.info.hpRefillTimeLeft;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax = ans.result.info.hpMax;

            PlayerPrefs.SetInt("isNoChaEffect", ans.result.info.isNoChaEffect);

            CGamePlayerMgr.GetInst().mGetMegaStageArea = thisArea;

            StartCoroutine(MoveGame());
        }
        else
        {
            Debug.Log(ans.reason);
            CErrorMsgMold mError = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // commonErrorMsg gets the first try; the specific reasons below are handled only when
            // it returns false.
            if (!mError.commonErrorMsg(ans.reason, ans.result.title, ans.result.msg))
            {
                if (ans.reason == "no_phone")
                {
                    mError.SetErrorMsg(ans.result.msg);
                }
                else if (ans.reason.Equals("lack_hp"))
                {
                    mError.SetErrorMsg("하트가 부족합니다.");
                }
                else if (ans.reason.Equals("no_area"))
                {
                    // For "no_area" the error popup is removed and the score give-up panel is
                    // shown instead.
                    mError.Destroy();
                    scoreGiveUpPanel.SetActive(true);
                }
                else if (ans.reason.Equals("no_area_init"))
                {
                    mError.SetErrorMsg("이전에 정복한 행성을 포기하시겠습니까?");
                }
            }


            // The fade-out is hidden after every failed start.
            mpPFFadeOut.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the fade-out for 0.4 seconds, resets timeScale and the game mode values on the player
    /// manager, then loads the loading scene.
    /// </summary>
    IEnumerator MoveGame()
    {
        mpPFFadeOut.SetActive(true);
        yield return new WaitForSeconds(0.4f);

        Time.timeScale = 1f;
        CGamePlayerMgr.GetInst().mGameMode = 1;
        CGamePlayerMgr.GetInst().mGameScore = 0;
        CGamePlayerMgr.GetInst().mEventType = 4;
        CGamePlayerMgr.GetInst().mCurrentLevel = -1;
        SceneManager.LoadScene("LoadingScene");
        yield return null;
    }
    #endregion

    #region 포기하기 팝업버튼

    public void Button_GiveUpAndStart()
    {
        // Clears the stored score first; a successful clear sends the start request again.
        GiveUpScoreReq();
    }
    public void Button_Cancel()
    {
        scoreGiveUpPanel.SetActive(false);
    }

    /// <summary>
    /// 점수 포기
    /// </summary>
    private void GiveUpScoreReq()
    {
        string tURL = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Debug.Log("tURL : " + tURL);

        Dictionary<string, string> headers = null;
        headers = new Dictionary<string, string>();

        MegaScoreClearReq tReq = new MegaScoreClearReq();

        tReq.method = "event.set.stage.mega.clear";
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tReq.eventStageId = curStageId;
        tReq.area = thisArea;

        string tJsonString = string.Empty;
        tJsonString = JsonUtility.ToJson(tReq);
        headers.Add("data", tJsonString);

        if (Application.version == "9.02")
            headers.Add("version", Application.version);

        CGameClient.GetInst().post(tURL, headers, this, GiveUpScoreAns);
    }

    /// <summary>
    /// An "ok" answer sends the start request again; any other answer is only logged and the
    /// give-up panel stays open.
    /// </summary>
    private void GiveUpScoreAns(string tJsonString)
    {
        Debug.Log("JsonString : " + tJsonString);
        MegaScoreClearAns tAns = JsonUtility.FromJson<MegaScoreClearAns>(tJsonString);

        if (tAns.status.Equals("ok"))
        {
            Debug.Log(tAns.result.result);
            OnGameStartMegaReq();
        }
        else
        {
            Debug.Log(tAns.reason);
        }
    }
    #endregion
}
