/*
 * Drives the slide-in game info and settings panel: it shows the app version, switches between
 * Facebook and guest account controls, reflects the player's push and invite flags, and sends the
 * account requests behind its buttons. Create reads login data from CGamePlayerMgr and links the
 * restore molds, so it must run after SetMainManager and before Open. Every server call follows
 * one pattern: a request object is filled from the stored login and zone answers, serialized with
 * JsonUtility under the "data" key, posted through CGameClient, and handled by a matching callback
 * that updates state and UI or instantiates an error popup.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using UnityEngine.Advertisements;

public class CGameInfo : MonoBehaviour
{
    [Header("----[ GameInfoPanel ]----")]
    public Button mpCafeMoveBtn;
    public Button mpTermsViewBtn;
    public Button mpDropOutBtn;
    public Button mpGuestGetBtn;
    public Button mpLogOutBtn;
    public Button mpUserDelBtn;
    public Button mpIdChangeBtn; //게스트 아이디만
    public Text mpGameVerVal;
    public Text mpGameUserNumVal;
    public MainManager mpMainManager;
    public GameObject mpDelPanel;
    public GameObject mpLogOutPanel;
    public GameObject tutorialPanel;


    [Header("----[ 코인 보내기 이미지코드 ]----")]
    public CRestoreMold2 mpRestoreMold2;
    public CRestoreMold mpRestoreMold;

    [Header("---- FB --- ")]    
    public GameObject mpFBPanel;
    public Text mpFBName;

    [Header("---- Guest -- ")]
    public GameObject mpGuestPanel;
    public Button mpPushBtn;
    public Image mpPushOff;
    public Button mpInviteBtn;
    public Image mpInviteOff;

    [Header("---- 쿠폰 -- ")]
    public CCouponMold mpCouponMold;
    public GameObject mpSoundInfoPanel;

    public GameObject couponBtn;
    public GameObject restoreBtn;

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    /// <summary>
    /// Needs a completed login, since it reads mLoginAns. A stored uuid without an active Facebook
    /// session matches neither branch below, so the account buttons and panels keep whatever state
    /// the scene gave them.
    /// </summary>
    public void Create()
    {
        mpRestoreMold.SetGameInfo(this);
        mpRestoreMold2.SetGameInfo(this);       

        mpGameVerVal.text = Application.version; //최초 등장에만 필요


        // A non-empty stored uuid together with FB.IsLoggedIn selects the Facebook layout. An
        // empty uuid selects the guest layout.
        if (PlayerPrefs.GetString("uuid") != string.Empty)
        {
            if (FB.IsLoggedIn) //페이스북
            {

                this.mpLogOutBtn.gameObject.SetActive(true);
                this.mpIdChangeBtn.gameObject.SetActive(false);
                this.mpFBPanel.gameObject.SetActive(true);
                this.mpGuestPanel.gameObject.SetActive(false);
                // The name arrives asynchronously from the Graph "/me" call, so the label keeps
                // its old text until this callback runs.
                FB.API("/me", HttpMethod.GET, (IGraphResult tResult) =>
                {
                    this.mpFBName.text = tResult.ResultDictionary["name"].ToString() + " 님 페이스북 로그인 중입니다.";                    
                }
                );
            }
        }
        else //게스트
        {
            this.mpLogOutBtn.gameObject.SetActive(false);
            this.mpIdChangeBtn.gameObject.SetActive(true);
            this.mpFBPanel.gameObject.SetActive(false);
            this.mpGuestPanel.gameObject.SetActive(true);            
        }

        // A pushState of 1 shows the push "off" overlay, and any other value hides it.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.pushState == 1)
        {
            this.mpPushOff.gameObject.SetActive(true);

        }
        else
        {
            this.mpPushOff.gameObject.SetActive(false);
        }

        // The invite overlay works the other way round: isOffline 1 hides mpInviteOff, and any
        // other value shows it.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isOffline == 1)
        {
            this.mpInviteOff.gameObject.SetActive(false);
        }
        else
        {
            this.mpInviteOff.gameObject.SetActive(true);
        }

        // Every Create shows the coupon button and hides the restore button.
        couponBtn.SetActive(true);
        this.restoreBtn.SetActive(false);
    }

    public void BtnSound()
    {
        SoundController.Sound.Click();
    }

    public void Open()
    {
        this.mpMainManager.OptionClose();
        this.mpMainManager.UIBackUP();
        // The object is activated before the 0.4 s iTween slide to x = 0 so that the tween can run
        // on it.
        this.gameObject.SetActive(true);
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "time", 0.4f));
    }

    public void Close()
    {
        SoundController.Sound.Click();
        this.mpMainManager.UIBackOff();
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 7.3f, "time", 0.4f));
        // Deactivation waits 0.5 s, just past the 0.4 s slide to x = 7.3, so the panel switches
        // off only after it has moved out of view. Invoke finds ThisClose by its name, so renaming
        // that method stops the panel from deactivating.
        Invoke("ThisClose", 0.5f);        
    }

    /// <summary>
    /// Does the same slide-out and delayed deactivation as Close, without the click sound.
    /// </summary>
    public void Close_NoSound()
    {
        this.mpMainManager.UIBackOff();
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 7.3f, "time", 0.4f));
        Invoke("ThisClose", 0.5f);
    }

    private void ThisClose()
    {
        this.gameObject.SetActive(false);
    }
    
    public void OnClickBtn_CafeMove()
    {
        SoundController.Sound.Click();
        //로그인 시 받은 게임 숩카페 url 로 이동
        Application.OpenURL(CGamePlayerMgr.GetInst().mLoginAns.result.cafeUrl);
    }

    public void OnClickBtn_PlayEXView()
    {
        SoundController.Sound.Click();

        tutorialPanel.SetActive(true);
        // Resets the tutorial to page 0 every time, so it never resumes on the page that was shown
        // last.
        tutorialPanel.GetComponent<TutorialManager>().currentPageNum = 0;
        tutorialPanel.GetComponent<TutorialManager>().Page(0);
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    public void OnClickBtn_Support()
    {
        SoundController.Sound.Click();
    }

    /// <summary>
    /// Only plays the click sound.
    /// </summary>
    public void OnClickBtn_GuestGet()
    {
        SoundController.Sound.Click();
    }

    /// <summary>
    /// Sends the deletion request at once. The confirmation popup is a separate step, opened
    /// through DelPanelOpen.
    /// </summary>
    public void OnClickBtn_UserDel()
    {
        SoundController.Sound.Click();
        OnUserDelReq();

    }

    /// <summary>
    /// Clearing the stored uuid makes the next Create take the guest branch. mIsIDchange is set and
    /// mFBID is emptied before the Splash scene loads, so the flow restarts with no Facebook
    /// identity.
    /// </summary>
    public void OnClickBtn_LogOut()
    {
        SoundController.Sound.Click();
        FB.LogOut(); // 페이스북 로그아웃

        //로그아웃 => 로그인 화면 이동        
        PlayerPrefs.SetString("uuid", string.Empty);
        CGamePlayerMgr.GetInst().mIsIDchange = true;
        CGamePlayerMgr.GetInst().mFBID = string.Empty;

        MusicController.Music.MusicStop();
        SceneManager.LoadScene("Splash");
    }

    /// <summary>
    /// Logs in to Facebook, reads the account id from "/me" and passes it to OnGetZoneReq. A login
    /// error only shows an error popup and changes nothing else.
    /// </summary>
    public void OnClickBtn_IdChange()
    {
        SoundController.Sound.Click();
        List<string> permissionsList = new List<string>();
        permissionsList.Add("email, public_profile, user_friends");
        FB.LogInWithReadPermissions(permissionsList, result => {
            if (result.Error == null)
            {
                FB.API("/me", HttpMethod.GET, (IGraphResult tResult) =>
               {
                   OnGetZoneReq(tResult.ResultDictionary["id"].ToString());
               }
                );
            }
            else
            {
                CErrorMsgMold tpErrorMold = UnityEngine.GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
                tpErrorMold.SetErrorMsg("페이스북 오류 입니다.\n 다시 요청해주세요.");
            }
        }
        );
    }

    /// <summary>
    /// Unlike the other requests, this one identifies the player by idType "fid" plus the Facebook
    /// id, device id, app version and market. It posts to CGameClient.mApiUrl rather than to the
    /// zone's apiUrl.
    /// </summary>
    public void OnGetZoneReq(string tFid)
    {
        Dictionary<string, string> tpDataDic = null;
        tpDataDic = new Dictionary<string, string>();

        ZoneReq tpZone = new ZoneReq();
        tpZone.idType = "fid";
        tpZone.idValue = tFid;
        tpZone.udid = SystemInfo.deviceUniqueIdentifier;
        tpZone.version = Application.version;
        tpZone.market = CGamePlayerMgr.GetInst().mMarket;
        tpZone.method = "get.zone";

        string tqsJsonString = string.Empty;
        tqsJsonString = JsonUtility.ToJson(tpZone);
        tpDataDic.Add("data", tqsJsonString);

        // The version is sent as a separate form field beside "data" only when the app version
        // equals this exact string. Every request in this class repeats the same check.
        if (Application.version == "9.02")
        {
            tpDataDic.Add("version", Application.version);
        }

        CGameClient.GetInst().post(CGameClient.GetInst().mApiUrl, tpDataDic, this, OnGetZoneAns);
    }

    /// <summary>
    /// On "ok" the uuid from the answer replaces the stored one and the stored udid is emptied, so
    /// later logins use the Facebook-linked account. mIsIDchange is set before the Login scene
    /// loads. Any other status shows SetErrorMsgZone with the reason and result.
    /// </summary>
    public void OnGetZoneAns(string tJsonString)
    {
        ZoneAns tpAns = JsonUtility.FromJson<ZoneAns>(tJsonString);


        if (tpAns.status == "ok")
        {            
            CGamePlayerMgr.GetInst().mIsIDchange = true;
            PlayerPrefs.SetString("uuid", tpAns.result.info.uuid);
            PlayerPrefs.SetString("udid", string.Empty);

            MusicController.Music.MusicStop();
            //로비 재이동
            SceneManager.LoadScene("Login");

            Close();

        }
        else
        {
            CErrorMsgMold tpErrorMold = UnityEngine.GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMold.SetErrorMsgZone(tpAns.reason, tpAns.result);

        }
    }

    /// <summary>
    /// Hides the deletion confirmation popup without sending anything.
    /// </summary>
    public void DelPanelClose()
    {
        SoundController.Sound.Click();
        this.mpDelPanel.gameObject.SetActive(false);
    }

    public void DelPanelOpen()
    {
        SoundController.Sound.Click();
        //페이스북 or 게스트 탈퇴여부 최종 확인받는 팝업 오픈
        this.mpDelPanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the logout confirmation popup without logging out.
    /// </summary>
    public void LogOutPanelClose()
    {
        SoundController.Sound.Click();
        this.mpLogOutPanel.gameObject.SetActive(false);
    }

    public void LogOutPanelOpen()
    {
        SoundController.Sound.Click();
        //페이스북 로그아웃여부 최종 확인받는 팝업 오픈
        this.mpLogOutPanel.gameObject.SetActive(true);
    }

    public void OnClickBtn_UserInfo()
    {
        SoundController.Sound.Click();
        this.mpMainManager.OnClickBtn_DataOpen();
    }

    #region UserDel
    /// <summary>
    /// Uses both stored answers: the zone answer supplies the apiUrl and zone, and the login answer
    /// supplies the player id and auth token.
    /// </summary>
    private void OnUserDelReq()
    {

        string tpApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tpDataDic = null;
        tpDataDic = new Dictionary<string, string>();

        UserDelReq tpUserDel = new UserDelReq();
        tpUserDel.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tpUserDel.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tpUserDel.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpUserDel.method = "user.del";

        string tqsJsonString = string.Empty;
        tqsJsonString = JsonUtility.ToJson(tpUserDel);
        tpDataDic.Add("data", tqsJsonString);

        if (Application.version == "9.02")
        {
            tpDataDic.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpApiUrl, tpDataDic, this, OnUserDelAns);
    }

    /// <summary>
    /// On success both stored identifiers are emptied and the app quits, so the next launch starts
    /// without an account. On failure SetErrorMsgUserDel shows the reason and result, and the app
    /// keeps running.
    /// </summary>
    private void OnUserDelAns(string tJsonString)
    {
        UserDelAns tpUserDelAns = JsonUtility.FromJson<UserDelAns>(tJsonString);

        if (tpUserDelAns.status == "ok")
        {
            PlayerPrefs.SetString("uuid", string.Empty);
            PlayerPrefs.SetString("udid", string.Empty);
            Application.Quit();

        }
        else
        {
            CErrorMsgMold tpErrorMold = UnityEngine.GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            tpErrorMold.SetErrorMsgUserDel(tpUserDelAns.reason, tpUserDelAns.result);
        }
    }
    #endregion

    public void OnClickBtn_Push()
    {
        OnPushToggleReq();
    }


    #region PushToggleApi

    /// <summary>
    /// Asks the server to flip the push setting. The client does not compute the new value;
    /// OnPushToggleAns takes it from the answer.
    /// </summary>
    public void OnPushToggleReq()
    {

        string tpApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tpDataDic = null;
        tpDataDic = new Dictionary<string, string>();

        PushToggleReq tpPushToggle = new PushToggleReq();
        tpPushToggle.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tpPushToggle.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tpPushToggle.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpPushToggle.method = "push.toggle";

        string tqsJsonString = string.Empty;
        tqsJsonString = JsonUtility.ToJson(tpPushToggle);
        tpDataDic.Add("data", tqsJsonString);

        if (Application.version == "9.02")
        {
            tpDataDic.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpApiUrl, tpDataDic, this, OnPushToggleAns);
    }

    public void OnPushToggleAns(string tJsonString)
    {
        PushToggleAns tpPushAns = JsonUtility.FromJson<PushToggleAns>(tJsonString);

        if (tpPushAns.status == "ok")
        {
            // The returned pushState is written back into mLoginAns so that the next Create shows
            // the same overlay state.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.pushState = tpPushAns.result.info.pushState; //토글결과 기존 게스트 정보에 다시저장

            if (tpPushAns.result.info.pushState == 1)
            {
                this.mpPushOff.gameObject.SetActive(true);
            }
            else
            {
                this.mpPushOff.gameObject.SetActive(false);
            }

        }
        else
        {
            CErrorMsgMold tpErrorMold = UnityEngine.GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            // When commonErrorMsg returns false, the popup that was just instantiated is destroyed
            // again.
            if (!tpErrorMold.commonErrorMsg(tpPushAns.reason, tpPushAns.result.title, tpPushAns.result.msg))
            {
                tpErrorMold.Destroy();
            }
        }
    }
    #endregion

    public void OnClickBtn_Invite()
    {
        OnInviteToggleReq();
    }

    #region InviteToggleApi

    /// <summary>
    /// Same request shape as the push toggle, with method "network.toggle". The new isOffline value
    /// comes back in the answer.
    /// </summary>
    public void OnInviteToggleReq()
    {

        string tpApiUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tpDataDic = null;
        tpDataDic = new Dictionary<string, string>();

        InviteToggleReq tpInviteToggle = new InviteToggleReq();
        tpInviteToggle.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tpInviteToggle.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        tpInviteToggle.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        tpInviteToggle.method = "network.toggle";

        string tqsJsonString = string.Empty;
        tqsJsonString = JsonUtility.ToJson(tpInviteToggle);
        tpDataDic.Add("data", tqsJsonString);

        if (Application.version == "9.02")
        {
            tpDataDic.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tpApiUrl, tpDataDic, this, OnInviteToggleAns);
    }

    public void OnInviteToggleAns(string tJsonString)
    {
        InviteToggleAns tpInviteAns = JsonUtility.FromJson<InviteToggleAns>(tJsonString);

        if (tpInviteAns.status == "ok")
        {
            // Storing isOffline in mLoginAns keeps the next Create consistent. As in Create, a
            // value of 1 hides the overlay.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.isOffline = tpInviteAns.result.info.isOffline; //토글결과 기존 게스트 정보에 다시저장

            if (tpInviteAns.result.info.isOffline == 1)
            {
                this.mpInviteOff.gameObject.SetActive(false);
            }
            else
            {
                this.mpInviteOff.gameObject.SetActive(true);
            }

        }
        else
        {
            CErrorMsgMold tpErrorMold = UnityEngine.GameObject.Instantiate<CErrorMsgMold>(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            if (!tpErrorMold.commonErrorMsg(tpInviteAns.reason, tpInviteAns.result.title, tpInviteAns.result.msg))
            {
                tpErrorMold.Destroy();
            }
        }
    }
    #endregion

    public void OnClickbtn_Coupon()
    {
        //쿠폰입력 팝업 open
        this.mpCouponMold.Open();
    }

    /// <summary>
    /// Shows and hides the sound info panel directly, with no click sound or slide.
    /// </summary>
    public void OnClickBtn_soundinfo_open()
    {
        this.mpSoundInfoPanel.SetActive(true);
    }

    public void OnClickBtn_soundinfo_close()
    {
        this.mpSoundInfoPanel.SetActive(false);
    }
}
