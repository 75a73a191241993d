/*
 * Runs the ranking screen with two tabs: the game ranking handled by CRanking and the Facebook
 * friends ranking handled by CFBRanking. It also handles Facebook login and friend invites. The
 * panel slides in and out with iTween. Opening waits 0.1 s, slides to x 0, then opens a tab
 * through GameRankingOpen, whose choice depends on mRankType. Facebook features depend on a saved
 * "uuid" PlayerPrefs value and on FB.IsLoggedIn. A Facebook login looks up a zone for the Facebook
 * id, saves the returned uuid and reloads the Login scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class CRankingMold : CMold
{
    #region member
    public MainManager mpMainManager;
    public CRanking mpRanking;
    public CFBRanking mpFBRanking;
    public CUserPanel mpMyRanking;
    public CFBUserPanel mpMyFBRanking;
    public GameObject mpRankingPanel;
    public GameObject mpFBRankingPanel;
    public GameObject mpGameRankingPanel;
    public GameObject mpGameRankOn;
    public GameObject mpFBRankOn;
    public Text mpFBWarning;
    public GameObject mpFBViewport;
    public GameObject mpFBinvitePanel;
    public CFBeventPanel mpFBeventPanel;

    /// <summary>
    /// GameRankingOpen flips this value, so callers set it to the tab that should not open before
    /// calling it.
    /// </summary>
    int mRankType;	// 0: 일반, 1: 페이스북
    public GameObject mpFBButton;
    #endregion

    #region create/destroy
    /// <summary>
    /// Both child lists get their back-reference before their own Create, and must be built before
    /// any Open or Close reaches them.
    /// </summary>
    public void Create()
    {

        mpRanking = this.gameObject.GetComponentInChildren<CRanking>();
        mpRanking.SetRankingMold(this);
        mpRanking.Create();

        mpFBRanking = this.gameObject.GetComponentInChildren<CFBRanking>();
        mpFBRanking.SetRankingMold(this);
        mpFBRanking.Create();
    }
    #endregion
    void FBOn()
    {
        // Only switches the tab highlight; the panels are switched by the callers.
        mpGameRankOn.SetActive(false);
        mpFBRankOn.SetActive(true);
    }
    void GameOn()
    {
        mpFBRankOn.SetActive(false);
        mpGameRankOn.SetActive(true);
    }
    public void FBRankingOpen()
    {
        FBOn();
        mRankType = 1;
        GameRankingClose();
        mpFBRankingPanel.SetActive(true);
        mpFBButton.SetActive(true);
        // With a saved uuid but no Facebook login, the panel opens without sending a request.
        if (PlayerPrefs.GetString("uuid") != string.Empty)
        {

            if (FB.IsLoggedIn)
            {
                OnRankingMySnsReq();
            }
        }
        else
        {
            // Without a saved uuid the list is hidden, the warning text is shown in its place, and
            // the login button is hidden.
            mpFBViewport.SetActive(false);
            mpFBWarning.gameObject.SetActive(true);
            mpMyFBRanking.Close();
            mpFBButton.SetActive(false);
        }
    }
    public void FBRankingClose()
    {
        mpFBRankingPanel.SetActive(false);
        mpFBRanking.Close();
    }

    public void GameRankingOpen()
    {
        // Works as a toggle: from the Facebook tab (1) it opens the game ranking, and from the
        // game tab (0) it runs the same steps as FBRankingOpen.
        if (mRankType != 0)
        {
            GameOn();
            mRankType = 0;
            FBRankingClose();
            mpGameRankingPanel.SetActive(true);
            mpRanking.Open();
        }
        else
        {
            FBOn();
            mRankType = 1;
            GameRankingClose();
            mpFBRankingPanel.SetActive(true);
            mpFBButton.SetActive(true);
            if (PlayerPrefs.GetString("uuid") != string.Empty)
            {
                if (FB.IsLoggedIn)
                {
                    OnRankingMySnsReq();
                    mpFBButton.SetActive(true);
                }
            }
            else
            {
                mpFBViewport.SetActive(false);
                mpFBWarning.gameObject.SetActive(true);
                mpMyFBRanking.Close();
                mpFBButton.SetActive(false);
            }
        }
    }
    public void GameRankingClose()
    {
        mpGameRankingPanel.SetActive(false);
        mpRanking.Close();
    }
    #region Invoke
    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }
    #endregion
    #region

    /// <summary>
    /// Both tabs are closed before the slide; setting 1 makes the coroutine's GameRankingOpen
    /// choose the game ranking.
    /// </summary>
    public void OnClickBtn_Rank()
    {
        SoundController.Sound.Click();
        mpMainManager.OptionClose();
        Open();
        GameRankingClose();
        FBRankingClose();
        mRankType = 1;
        StartCoroutine(Co_MeveRankingPanelOpen());
    }
    public void OnClickBtn_FBRank()
    {
        SoundController.Sound.Click();
        mpMainManager.OptionClose();
        Open();
        GameRankingClose();
        FBRankingClose();
        // Setting 0 makes GameRankingOpen take its Facebook branch.
        mRankType = 0;
        StartCoroutine(Co_MeveRankingPanelOpen());

    }

    IEnumerator Co_MeveRankingPanelOpen()
    {
        // The panel waits 0.1 s before it slides in and a tab opens.
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(mpRankingPanel, iTween.Hash("x", 0, "time", 0.4f));
        GameRankingOpen();
        yield return null;
    }

    public void OnClickBtn_Close()
    {
        SoundController.Sound.Click();
        mpRanking.Close();
        // Slides to x 7.2 over 0.4 s, while Co_Close deactivates the screen after 0.3 s, before
        // the slide ends.
        iTween.MoveTo(mpRankingPanel, iTween.Hash("x", 7.2, "time", 0.4f));
        StartCoroutine(Co_Close());

    }
    public void BtnSound()
    {
        SoundController.Sound.Click();
    }
    IEnumerator Co_Close()
    {
        yield return new WaitForSeconds(0.3f);
        Close();
        yield return null;
    }


    /// <summary>
    /// As a tab button this toggles, so pressing it while the game tab is active switches to
    /// Facebook.
    /// </summary>
    public void OnClickbtn_GameRank()
    {
        SoundController.Sound.TabButtonClick();
        GameRankingOpen();
    }

    public void OnClickbtn_FBRank()
    {
        SoundController.Sound.TabButtonClick();
        FBRankingOpen();
    }

    public void OnClickbtn_AppRequest()
    {
        // Without a saved uuid the invite panel is shown instead of a request.
        if (PlayerPrefs.GetString("uuid") != string.Empty)
        {
            FBinvitePanelClose();
            if (FB.IsLoggedIn)
            {
                string title = "같이 게임해요.";
                // The app_non_users filter limits the dialog to friends who do not use the app,
                // and the callback ignores the result.
                List<object> filters = new List<object>() { "app_non_users" };

                FB.AppRequest(
                    message: title,
                    filters: filters,
                    title: "친구 초대",
                    callback: (result) =>
                    {
                    }
                );
            }
            else
            {
                CErrorMsgMold _kErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                _kErrorMsgMold.FBError();
            }
        }
        else
        {
            FBinvitePanelOpen();
        }
    }
    public void FBinvitePanelOpen()
    {
        mpFBinvitePanel.SetActive(true);
    }
    public void FBinvitePanelClose()
    {
        mpFBinvitePanel.SetActive(false);
    }
    public void OnClickBtn_FBLogin()
    {
        SoundController.Sound.Click();

        var perms = new List<string>() { "email, public_profile, user_friends" };

        // On success the id returned by /me is used to look up the zone; any login error shows a
        // retry message instead.
        FB.LogInWithReadPermissions(perms, (result) =>
         {
             if (result.Error == null)
             {
                 FB.API("/me", HttpMethod.GET, (tResult) =>
                  {
                      OnGetZoneReq(tResult.ResultDictionary["id"].ToString());
                  });

             }
             else
             {
                 CErrorMsgMold _kErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                 _kErrorMsgMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
             }
         });
    }
    protected void HandleResult(IResult result)
    {
        if (result == null)
        {

        }
    }
    public void OnGetZoneReq(string tFid)
    {

        Dictionary<string, string> _kPostMap = null;
        _kPostMap = new Dictionary<string, string>();
        ZoneReq _kZoneReq = new ZoneReq();
        // The lookup identifies the player by Facebook id ("fid") and also sends the device
        // identifier, app version and market.
        _kZoneReq.idType = "fid";
        _kZoneReq.idValue = tFid;
        _kZoneReq.udid = SystemInfo.deviceUniqueIdentifier;
        _kZoneReq.version = Application.version;
        _kZoneReq.market = CGamePlayerMgr.GetInst().mMarket;
        _kZoneReq.method = "get.zone";
        string _kJsonString = string.Empty;
        _kJsonString = JsonUtility.ToJson(_kZoneReq);
        _kPostMap.Add("data", _kJsonString);
        if (Application.version == "9.02")
            _kPostMap.Add("version", Application.version);
        CGameClient.GetInst().post(CGameClient.GetInst().mApiUrl, _kPostMap, this, new CGameClient.DataHandler(OnGetZoneAns));

    }

    public void OnGetZoneAns(string tJsonString)
    {
        ZoneAns _kZoneAns = JsonUtility.FromJson<ZoneAns>(tJsonString);
        if (_kZoneAns.status == "ok")
        {

            // Flags an account change, saves the uuid tied to the Facebook id and clears the saved
            // udid before the Login scene loads.
            CGamePlayerMgr.GetInst().mIsIDchange = true;

            PlayerPrefs.SetString("uuid", _kZoneAns.result.info.uuid);

            PlayerPrefs.SetString("udid", string.Empty);

            SceneManager.LoadScene("Login");
            // Close still runs in this call after the scene load is requested.
            Close();
        }
        else
        {
            CErrorMsgMold _kErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            _kErrorMsgMold.SetErrorMsgZone(_kZoneAns.reason, _kZoneAns.result);
        }
    }
    public void OnRankingMySnsReq()
    {
        Dictionary<string, string> _kPostMap = null;
        _kPostMap = new Dictionary<string, string>();

        RankingMySnsReq _kRankingMySnsReq = new RankingMySnsReq();
        _kRankingMySnsReq.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        _kRankingMySnsReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        _kRankingMySnsReq.method = "ranking.my.sns";
        _kRankingMySnsReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        // Sends the stored Facebook friend ids, so the server can rank the player among them.
        _kRankingMySnsReq.fids = CGamePlayerMgr.GetInst().mFBmFriends;
        string _kJsonString = string.Empty;
        _kJsonString = JsonUtility.ToJson(_kRankingMySnsReq);
        _kPostMap.Add("data", _kJsonString);
        if (Application.version == "9.02")
            _kPostMap.Add("version", Application.version);
        CGameClient.GetInst().post(CGameClient.GetInst().mApiUrl, _kPostMap, this, new CGameClient.DataHandler(OnRankingMySnsAns));
    }
    public void OnRankingMySnsAns(string tJsonString)
    {
        RankingMySnsAns _kRankingMySnsAns = JsonUtility.FromJson<RankingMySnsAns>(tJsonString);
        if (_kRankingMySnsAns.status == "ok")
        {
            // The SNS ranking and the new auth are stored on the login answer first. The warning
            // is then hidden and the list and own-rank panel are opened. Finally the event panel
            // receives the friend count.
            CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking = _kRankingMySnsAns.result.snsRanking;
            CGamePlayerMgr.GetInst().mLoginAns.auth = _kRankingMySnsAns.auth;

            mpFBWarning.gameObject.SetActive(false);
            mpFBViewport.SetActive(true);
            mpFBRanking.Open();
            mpMyFBRanking.Open();
            mpFBeventPanel.SetFbEvent(CGamePlayerMgr.GetInst().mLoginAns.result.snsRanking.fidCnt);

        }
        else
        {
            CErrorMsgMold _kErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // On failure the panels stay as they were and only the error popup appears.
            _kErrorMsgMold.SetErrorMsgRankingMySns(_kRankingMySnsAns.reason, _kRankingMySnsAns.result);
        }
    }

    #endregion
}
