/*
 * Drives a roulette mini-game screen whose contents come from a game server. Opening through Open
 * or AdOpen resets the wheel elements and sends two requests. One fetches the roulette list, which
 * SetRouletteList turns into wheel slots. The other fetches the remaining special-event seconds,
 * which feed the CloseTimeCount countdown coroutine. Every request posts a JSON "data" field built
 * from the player id, auth token and zone held by CGamePlayerMgr, and most "ok" answers replace
 * that stored token, so later requests carry the newest one. Video-ad checks and reward claims
 * follow the same pattern and update the coupon count shown here and on the main screen.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using SimpleJSON.MiniGames;
using SA.Foundation.Templates;
using SA.Analytics.Google;

public class CMiniGame : MonoBehaviour
{
    /// <summary>
    /// Seconds in one day (86400), used by CloseTimeCount to strip whole days from mEventTime.
    /// </summary>
    readonly int daypersecond = 24 * 3600;

    public EwAdsBannerManager adsBannerManager;
    public CItemtPercentMold mpItemtPercentMold;
    public CElements mpElements;
    public CWarningPanel mpWarningPanel;
    public CEventEndPanel mpEventEndPanel;
    public CAdvertisingMold mpAdvertisingMold;
    public PrizeWheel mpPrizeWheel;
    public Text mpCouponText;
    public GameObject mpTutorialMiniGame;
    public Button mpStartBtn;
    public Text mpCoolTime;
    public GameObject mpReadyPanel;

    /// <summary>
    /// Event kind set by SetEvnetImg; only the value 1 makes CloseTimeCount run its countdown loop,
    /// and OnEventDataAns reads the special-event fields only when it is 1.
    /// </summary>
    private int mType = 0;
    public Text mpEventTime;
    public Text mpRemainingNumber;
    /// <summary>
    /// Handle of the running CloseTimeCount coroutine, kept so that a reopen, a pause or a new
    /// answer can stop it before another one starts.
    /// </summary>
    private Coroutine co_StartCloseTimeCount;
    /// <summary>
    /// Set on pause so the resume work runs only after a pause actually happened.
    /// </summary>
    private bool bPaused;
    public GameObject mpMiniGamePanel;
    private EventInfoGetAns mEventInfoGetAns;
    /// <summary>
    /// True only after AdOpen; tells SetRouletteList to call ValidateRound once the wheel is
    /// rebuilt.
    /// </summary>
    private bool mIsAdOpen = false;
    public MiniGame_Controller mpMiniGame_Controller;
    public GameObject mpAdViewBtn;
    public GameObject adBannerButton;
    /// <summary>
    /// Remaining special-event time in seconds; set from the server and decremented once per second
    /// by CloseTimeCount.
    /// </summary>
    public int mEventTime;


    /// <summary>
    /// Marks a game in progress; while it is true, an expired countdown or a resume does not reopen
    /// the screen.
    /// </summary>
    public bool mIsGameIng = false;
    public GameObject mpReStartMold;

    /// <summary>
    /// Wheel slots keyed by reward id; every SetRouletteList call replaces the whole dictionary.
    /// </summary>
    public Dictionary<int, PrizeWheel_Reward> mpDICReward;
    public UnityAdsManager mpUnityAdsManger;

    /// <summary>
    /// One-time setup: shows the current coupon count from the login answer and links the warning
    /// panel back to this screen.
    /// </summary>
    public void Create()         
    {
        #region
        mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();  
        mpElements = gameObject.GetComponentInChildren<CElements>();
        #endregion
        #region Def
        mpWarningPanel.SetMiniGame(this);
        mpWarningPanel.Create();
        #endregion
    }

    /// <summary>
    /// Leaving clears the controller's ad-view flag if it was set, closes both side panels, steps
    /// the main UI back and hides this object.
    /// </summary>
    public void OnClickBtn_Cancel()
    {
        if (mpMiniGame_Controller.mpIsUnityAdsView == 0)
        {
            
        }
        else
        {
            mpMiniGame_Controller.mpIsUnityAdsView = 0;
            Debug.Log("mpIsUnityAdsView" + mpMiniGame_Controller.mpIsUnityAdsView);
        }
        mpWarningPanel.Close();
        mpEventEndPanel.Close();
        MainManager.main.UIBackOff();
        gameObject.SetActive(false);
    }
    public void AudioSet()
    {
        // A stored SOUND value of 1 mutes the wheel; any other value leaves it audible, including
        // a missing key, for which GetInt returns 0.
        if (PlayerPrefs.GetInt("SOUND") != 1)
        {
            mpPrizeWheel.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            mpPrizeWheel.GetComponent<AudioSource>().mute = true;
        }
    }
    public void BtnSound()
    {
        SoundController.Sound.Click();
    }
    public void BtnSound2()
    {
        SoundController.Sound.TabButtonClick();
    }
    /// <summary>
    /// Full entry path: logs an analytics hit, applies the sound setting, closes options, resets
    /// the wheel, refreshes the coupon text and ad controls, then asks the server for both the
    /// roulette list and the event time.
    /// </summary>
    public void Open()               
    {
        Manager.Client.SendEventHit("Roulette", "Action", "Enter", 1, false);

        
        
        AudioSet();
        MainManager.main.OptionClose();

        gameObject.SetActive(true);
        mpMiniGamePanel.SetActive(true);   

        
        mpElements.Init();   

        // Reset here so state from an earlier game or ad entry does not carry over.
        mIsGameIng = false;
        mIsAdOpen = false;


        mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
        mpAdViewBtn.SetActive(true);
        adBannerButton.GetComponent<Button>().interactable = true;
        // Stops the old countdown so two coroutines never decrement mEventTime at once;
        // OnEventTimeAns starts a fresh one.
        if (co_StartCloseTimeCount != null)                   
        {
            StopCoroutine(co_StartCloseTimeCount);
        }

        // The two requests are independent, and their answers may arrive in either order.
        OnEventInfoGetReq();                                  
        OnEventTimeReq();

        adsBannerManager.Create();
   
        
    }

    public void TutorialOpen()
    {            
        mpTutorialMiniGame.SetActive(true);
    }
    public void TutorialClose()
    {       
        mpTutorialMiniGame.SetActive(false);
    }

    /// <summary>
    /// Entry used around ads. It runs the same reset and server requests as Open, but skips the
    /// analytics hit, sound setting, option closing, coupon refresh and banner creation. It also
    /// sets mIsAdOpen so the rebuilt wheel is validated.
    /// </summary>
    public void AdOpen()
    {
        gameObject.SetActive(true);
        mpMiniGamePanel.SetActive(true);
        #region Def
        mpElements.Init();                                    
        mIsGameIng = false;
        mIsAdOpen = true;
        #endregion
        #region Server
        mpAdViewBtn.SetActive(true);
        adBannerButton.GetComponent<Button>().interactable = true;
        if (co_StartCloseTimeCount != null)                   
        {
            StopCoroutine(co_StartCloseTimeCount);
        }

        OnEventInfoGetReq();                                  
        OnEventTimeReq();
        #endregion
    }
    /// <summary>
    /// Hides the restart prompt and runs the full Open path again.
    /// </summary>
    public void ReStart()
    {
        mpReStartMold.SetActive(false);
        Open();
    }

    /// <summary>
    /// Asks for the roulette contents, and the answer goes to OnEventInfoGetAns. Every request
    /// method here uses the same shape: player id, auth, method name and zone, serialized into the
    /// "data" field.
    /// </summary>
    public void OnEventInfoGetReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventInfoGetReq data = new EventInfoGetReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.info.get";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        // The extra "version" field is added only when the app version string matches exactly; any
        // other version sends "data" alone.
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventInfoGetAns);
    }
    public void OnEventInfoGetAns(string tJsonString)
    {
        // Kept in a field because SetRouletteList later passes it on to the percent panel.
        mEventInfoGetAns = JsonUtility.FromJson<EventInfoGetAns>(tJsonString);
        if (mEventInfoGetAns.status == "ok")
        {
            // Each ok answer brings a new auth token; storing it lets the next request use it.
            CGamePlayerMgr.GetInst().mLoginAns.auth = mEventInfoGetAns.auth;
            SetRouletteList(mEventInfoGetAns);
        }
        else
        {
            // Any status other than "ok" creates an error popup from a prefab and passes it the
            // reason and result.
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetErrorMsgEventInfoGet(mEventInfoGetAns.reason ,mEventInfoGetAns.result);
        }
    }
    /// <summary>
    /// Asks how many seconds the special event has left; the answer feeds mEventTime and the
    /// countdown.
    /// </summary>
    public void OnEventTimeReq()                                       
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventInfoGetClosedateSpecialReq data = new EventInfoGetClosedateSpecialReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.info.get.closedateSpecial";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventTimeAns);
    }
    public void OnEventTimeAns(string tJsonString)                     
    {
        EventInfoGetClosedateSpecialAns answer = JsonUtility.FromJson<EventInfoGetClosedateSpecialAns>(tJsonString);
        if (answer.status == "ok")                                     
        {
            // Cast to int and treated as seconds by CloseTimeCount.
            mEventTime = (int)answer.result.closedateSpecial;

            // Zero or negative time means no event is running: the start button is re-enabled, the
            // ready panel hidden and a fixed message shown instead of a countdown.
            if (mEventTime <= 0)                                       
            {
                mpStartBtn.enabled = true;
                mpReadyPanel.SetActive(false);
                mpEventTime.text = "이벤트 시간 아님";
            }
            else
            {
                co_StartCloseTimeCount = StartCoroutine(CloseTimeCount());
            }
            
        }
    }

    /// <summary>
    /// Builds one wheel slot per entry of rouletteListRandom, in that order, and registers each
    /// slot in mpDICReward by id. The prize wheel's separator array must have at least as many
    /// entries as that list. After the loop it publishes a text summary, fills the percentage panel
    /// and lays out the wheel.
    /// </summary>
    public void SetRouletteList(EventInfoGetAns tpEventInfoGetAns)
    {
        StringBuilder builder = new StringBuilder();

        // Animator speed is set back to 1 so the wheel animates at normal rate for the new round.
        mpMiniGame_Controller.Wheelimage.GetComponent<Animator>().speed = 1;
        
        mpDICReward = null;
        mpDICReward = new Dictionary<int, PrizeWheel_Reward>();


        for (int i = 0; i < tpEventInfoGetAns.result.rouletteListRandom.Length; i++)
        {
            PrizeWheel_Reward PR_Reward;
            #region Settings
            // Even and odd slots use two different prefabs, so neighbouring slots alternate in
            // look.
            if (i % 2 == 0)
            {
                PR_Reward = Instantiate(CGamePFDataMgr.GetInst().PFElement_0);
            }
            else
            {
                PR_Reward = Instantiate(CGamePFDataMgr.GetInst().PFElement_1);
            }
            // The slot keeps its world position while being parented, then zeroed offsets stretch
            // it to fill the parent rect.
            PR_Reward.transform.SetParent(mpElements.transform, true);            
            PR_Reward.gameObject.GetComponent<RectTransform>().offsetMin = new Vector2(0,0);
            PR_Reward.gameObject.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
            PR_Reward.Probability = 0;
            PR_Reward.mType = tpEventInfoGetAns.result.rouletteListRandom[i].type;
            PR_Reward.mId = tpEventInfoGetAns.result.rouletteListRandom[i].id;
            PR_Reward.mpResult = tpEventInfoGetAns.result.rouletteListRandom[i];
            // Slot i is paired with separator i of the wheel.
            PR_Reward._Separator = mpPrizeWheel.mpSeparatorArray[i];
            #endregion
            #region AddString
            // The summary reads rouletteList at the same index i, while the loop length comes from
            // rouletteListRandom. Each entry is written as "[type = id]" on its own line.
            builder.Append("[");
            builder.Append(tpEventInfoGetAns.result.rouletteList[i].type);
            builder.Append(" = ");
            builder.Append(tpEventInfoGetAns.result.rouletteList[i].id);
            builder.Append("]\n");
            #endregion
            #region Text
            // A "winner" slot gets its picture from a URL and shows a special message instead of a
            // count.
            if (tpEventInfoGetAns.result.rouletteListRandom[i].type == "winner")
            {
                CGameClient.GetInst().Img(tpEventInfoGetAns.result.rouletteListRandom[i].imgUrlRoulette, this, PR_Reward.mpItemSprite);
                PR_Reward.mpItemText.text = tpEventInfoGetAns.result.rouletteListRandom[i].msgSpecial;
            }
            else
            {
                // Every other slot shows "x" plus cnt and picks one of three local sprites by the
                // size of cnt.
                PR_Reward.mpItemText.text = "x" + tpEventInfoGetAns.result.rouletteListRandom[i].cnt;

                #region Img
                // Coins: above 4000 uses the "3" sprite, above 2000 the "2" sprite, above 0 the
                // base sprite. For example, cnt 3000 loads "Images/Roulette/Gift/gt_coin2". A cnt
                // of 0 or less leaves the sprite unchanged.
                if (tpEventInfoGetAns.result.rouletteListRandom[i].type == "gt_coin")          
                {
                    if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 4000)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "3");
                    }

                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 2000)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "2");
                    }
                           
                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 0)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type);
                    }
                }
                else if (tpEventInfoGetAns.result.rouletteListRandom[i].type == "gt_coupon")   
                {
                    if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 2)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "3");
                    }

                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 1)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "2");
                    }

                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 0)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type);
                    }
                }
                else
                {
                    // Any other type: above 4 gives the "3" sprite, above 2 the "2" sprite, above
                    // 0 the base sprite; for example, cnt 3 picks the "2" sprite.
                    if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 4)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "3");
                    }

                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 2)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type + "2");
                    }

                    else if (tpEventInfoGetAns.result.rouletteListRandom[i].cnt > 0)
                    {
                        PR_Reward.mpItemSprite.sprite = Resources.Load<Sprite>("Images/Roulette/Gift/" + tpEventInfoGetAns.result.rouletteListRandom[i].type);
                    }
                }
                PR_Reward.mpItemSprite.color = new Vector4(255, 255, 255, 255);
                #endregion
            }
            #endregion

            // Indexer assignment, so a repeated id replaces the earlier slot in the dictionary
            // while both slot objects stay under mpElements.
            mpDICReward[PR_Reward.mId] = PR_Reward;

        }
        // The summary is handed to the shared game client as infoList.
        CGameClient.GetInst().infoList = builder.ToString();
        mpItemtPercentMold.Create(mEventInfoGetAns);         
        mpPrizeWheel.ApplyLayout();                            
        // Only a rebuild after an ad entry asks the controller to validate the round.
        if (mIsAdOpen)
        {
            mpMiniGame_Controller.ValidateRound();                 
        }
    }
    /// <summary>
    /// Maps index 0 or 1 onto mType; any other index leaves mType unchanged.
    /// </summary>
    public void SetEvnetImg(int tIndex)
    {
        switch (tIndex)
        {
            case 0:
                mType = 0;
                break;
            case 1:
                mType = 1;
                break;
        }
    }


    /// <summary>
    /// The ad button first asks the server whether a video may be watched.
    /// </summary>
    public void OnClickBtn_CAdvertisingMoldOpen()
    {
        OnEventVideoViewCkReq();
    }
    public void OnEventVideoViewCkReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventVideoViewCkReq data = new EventVideoViewCkReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.video.viewCk";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventVideoViewCkAns);
    }
    public void OnEventVideoViewCkAns(string tJsonString)
    {
        EventVideoViewCkAns answer = JsonUtility.FromJson<EventVideoViewCkAns>(tJsonString);
        if (answer.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = answer.auth;

            // Only ok == 1 opens the advertising panel; any other value does nothing.
            if (answer.result.ok == 1)
            {
                mpAdvertisingMold.SetMiniGame(this);
                mpAdvertisingMold.Open();                                                 
                mpAdvertisingMold.Create();
                Debug.Log("event.video.viewCk");
            }

            
        }
        else
        {
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetErrorMsgEventVideoViewCk(answer.reason, answer.result);
        }
    }

    /// <summary>
    /// Same check as OnEventVideoViewCkReq, but its answer starts the Unity Ads flow.
    /// </summary>
    public void OnEventVideoViewCkReq_UnityAds()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventVideoViewCkReq data = new EventVideoViewCkReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.video.viewCk";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        { 
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventVideoViewCkAns_UnityAds);
    }
    public void OnEventVideoViewCkAns_UnityAds(string tJsonString)
    {
        EventVideoViewCkAns answer = JsonUtility.FromJson<EventVideoViewCkAns>(tJsonString);
        if (answer.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = answer.auth;

            if (answer.result.ok == 1)
            {
                // With permission granted, the ads manager runs its own check before showing an
                // ad.
                mpUnityAdsManger.ShowAds_Check();
            }


        }
        else
        {
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetErrorMsgEventVideoViewCk(answer.reason, answer.result);
            // Resets the ads manager's click state so the button can be pressed again after an
            // error.
            mpUnityAdsManger.ResetClick();
        }
    }


    /// <summary>
    /// Returns the value last set by SetEvnetImg.
    /// </summary>
    public int GetType()
    {
        return mType;
    }

    /// <summary>
    /// Requests the general event data; the answer is handled by OnEventDataAns.
    /// </summary>
    public void OnEventDataReq()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventDataReq data = new EventDataReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.get";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventDataAns);
    }

    /// <summary>
    /// Hides the screen and logs an exit hit; unlike OnClickBtn_Cancel, it leaves the side panels
    /// and main UI untouched.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
        Manager.Client.SendEventHit("Roulette", "Action", "Exit", 1, false);
    }

    public void OnEventDataAns(string tJsonString)
    {
        // The parsed answer is stored on the player manager, so it stays there even when the
        // status is not "ok".
        CGamePlayerMgr.GetInst().mEventDataAns = JsonUtility.FromJson<EventDataAns>(tJsonString);

        if (CGamePlayerMgr.GetInst().mEventDataAns.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = CGamePlayerMgr.GetInst().mEventDataAns.auth;

            // For mType 1: an active special coupon event shows its close date and remaining count
            // and restarts the countdown; otherwise the countdown stops and the end panel opens.
            if (mType == 1)
            {
                if (CGamePlayerMgr.GetInst().mEventDataAns.result.isSpecialCouponEvent == 1)
                {
                    mpEventTime.text = CGamePlayerMgr.GetInst().mEventDataAns.result.closedateSpecial.ToString();
                    mpRemainingNumber.text = CGamePlayerMgr.GetInst().mEventDataAns.result.remainCntSpecial.ToString();


                    if (co_StartCloseTimeCount != null)
                    {
                        StopCoroutine(co_StartCloseTimeCount);
                        co_StartCloseTimeCount = null;
                    }
                    // The new countdown resumes from the current mEventTime, which this answer
                    // does not change.
                    co_StartCloseTimeCount = StartCoroutine(CloseTimeCount());
                }
                else
                {
                    if (co_StartCloseTimeCount != null)
                    {
                        StopCoroutine(co_StartCloseTimeCount);
                        co_StartCloseTimeCount = null;
                    }
                    mpEventEndPanel.Open();


                }
            }
            else
            {
                // Other types show the regular close date and remaining count. The countdown
                // restarted below ends at once when mType is not 1.
                mpEventTime.text = CGamePlayerMgr.GetInst().mEventDataAns.result.closedate.ToString();
                mpRemainingNumber.text = CGamePlayerMgr.GetInst().mEventDataAns.result.remainCnt.ToString();

                if (co_StartCloseTimeCount != null)
                {
                    StopCoroutine(co_StartCloseTimeCount);
                    co_StartCloseTimeCount = null;
                }
                co_StartCloseTimeCount = StartCoroutine(CloseTimeCount());
            }
        }
    }


    /// <summary>
    /// Counts mEventTime down once per second while mType is 1; for any other type it ends after
    /// one frame. Within the last 120 seconds it disables the start button and shows the ready
    /// panel, and reverses that if the time rises above 120 again. At zero it stops itself and,
    /// unless a game is in progress, reopens the screen, which fetches a fresh list and time.
    /// </summary>
    IEnumerator CloseTimeCount()
    {
        
        if (mType == 1)
        {
            while (true)
            {
                #region SetTypeTen
                // The enabled checks mean the button and panel switch only when the state actually
                // changes.
                if (mEventTime <= 120 && mpStartBtn.enabled == true)
                {
                    mpStartBtn.enabled = false;
                    mpReadyPanel.SetActive(true);
                }
                else if(mEventTime > 120 && mpStartBtn.enabled == false)
                {
                    mpStartBtn.enabled = true;
                    mpReadyPanel.SetActive(false);
                }
                #endregion

                if (mEventTime <= 0)                        
                {
                    
                    
                    // Clearing the handle keeps later code from stopping a finished coroutine;
                    // break then ends the loop.
                    StopCoroutine(co_StartCloseTimeCount);
                    co_StartCloseTimeCount = null;
                    #region ClosePanel
                    if (mIsGameIng == false)                
                    {
                        Open();
                    }
                    #endregion
                    break;
                }

                #region DateCount
                //일(day) - 시(hour) - 분(min) - 초(sec)
                int tdd = (mEventTime / 3600) / 24;
                // Worked example for 90061 seconds: tdd = 1, delHour = 3661, hour = 1, delMin =
                // 61, min = 1, delSec = 1.
                int delHour = mEventTime - ((tdd*daypersecond));
                int hour = delHour / 3600;
                int delMin = delHour - (hour*(3600));
                int min = delMin / 60;
                int delSec = delMin - (min * 60);
                // After these two divisions, delHour and delMin hold the hour and minute counts,
                // equal to hour and min.
                delHour = delHour / 3600;
                delMin = delMin / 60;

                // Shows days, hours and minutes when at least a day remains. Otherwise it shows
                // hours, minutes and seconds, then minutes and seconds, then seconds alone. For
                // 90061 the day form is shown with 1, 1, 1.
                if (tdd > 0)
                {
                    mpEventTime.text = string.Format("{0:0}일 {1:0}시간 {2:0}분", tdd, delHour, delMin);
                }
                else
                {
                    if (delHour > 0)
                    {
                        mpEventTime.text = string.Format("{0:0}시간 {1:0}분 {2:0}초", delHour, delMin, delSec);
                    }
                    else
                    {
                        if (delMin > 0)
                        {
                            mpEventTime.text = string.Format("{0:0}분 {1:0}초", delMin, delSec);
                        }
                        else
                        {
                            mpEventTime.text = string.Format("{0:0}초", delSec);
                        }
                    }
                }

                // In the last 120 seconds, a second label also shows the seconds left before the
                // refresh.
                if (mEventTime <= 120)
                {
                    mpCoolTime.text = mEventTime + "초 후 재갱신 됩니다.";
                }
                #endregion

                yield return new WaitForSeconds(1f);

                // Decremented after the wait, so the first value shown is the full remaining time.
                mEventTime--;
            }
        }
        yield return null;

    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// The countdown is stopped while paused. On return, the screen is reopened if time has already
    /// run out and no game is running; otherwise the remaining time is fetched again, which starts
    /// a new countdown.
    /// </summary>
    void OnApplicationPause(bool pause)                            
    {
        if (pause)
        {
            bPaused = true;
            #region CoolTimeInit
            if (co_StartCloseTimeCount != null)
            {
                StopCoroutine(co_StartCloseTimeCount);
            }
            #endregion
        }
        else
        {
            if (bPaused == true)
            {
                bPaused = false;
                if (mEventTime <= 0 && mIsGameIng == false)
                {
                    Open();
                }
                else
                {
                    OnEventTimeReq();
                }
            }
        }
    }

    /// <summary>
    /// Claims the ad reward with isUnityAdsView set to 1.
    /// </summary>
    public void OnEventVideoRewardReq_UnityAds()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventVideoRewardReq data = new EventVideoRewardReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.video.reward";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data.isUnityAdsView = 1;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventVideoRewardAns_UnityAds);
    }
    public void OnEventVideoRewardAns_UnityAds(string tJsonString)
    {
        EventVideoRewardAns answer = JsonUtility.FromJson<EventVideoRewardAns>(tJsonString);
        if (answer.status == "ok")
        {
            // The banner manager is re-created after a successful reward.
            adsBannerManager.Create();
            CGamePlayerMgr.GetInst().mLoginAns.auth = answer.auth;
            // The new coupon total from the server is copied into the login data, then shown both
            // on the main screen and here.
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = answer.result.info.mainCoupon;
            MainManager.main.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

            mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

            Manager.Client.SendEventHit("Roulette", "Action", "Ad View_UnityAds", 1, false);
            Manager.Client.SendEventHit("UnityAds", "Continue", "adView", 1, false);

            // The error-message prefab is reused to show a success notice.
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);            
            ErrorMsgMold.SetErrorMsg("쿠폰이 지급되었습니다.");
        }
        else
        {
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetAdvertisingErrorMsg(answer.reason, answer.result);
        }
    }

    /// <summary>
    /// Same reward request as the Unity Ads version, including isUnityAdsView = 1, but routed to
    /// the YouAppi answer handler.
    /// </summary>
    public void OnEventVideoRewardReq_YouAppiAds()
    {
        string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
        Dictionary<string, string> sendInfo = null;
        sendInfo = new Dictionary<string, string>();

        EventVideoRewardReq data = new EventVideoRewardReq();
        data.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        data.auth = CGamePlayerMgr.GetInst().mLoginAns.auth;
        data.method = "event.video.reward";
        data.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
        data.isUnityAdsView = 1;
        string json = string.Empty;
        json = JsonUtility.ToJson(data);
        sendInfo.Add("data", json);
        if (Application.version == "9.02")
        {
            sendInfo.Add("version", Application.version);
        }
        CGameClient.GetInst().post(url, sendInfo, this, OnEventVideoRewardAns_YouAppiAds);
    }
    /// <summary>
    /// Same as OnEventVideoRewardAns_UnityAds, except that the banner is not re-created and the
    /// analytics labels name YouAppi.
    /// </summary>
    public void OnEventVideoRewardAns_YouAppiAds(string tJsonString)
    {
        EventVideoRewardAns answer = JsonUtility.FromJson<EventVideoRewardAns>(tJsonString);
        if (answer.status == "ok")
        {
            CGamePlayerMgr.GetInst().mLoginAns.auth = answer.auth;
            CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon = answer.result.info.mainCoupon;
            MainManager.main.mpTempCoupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

            mpCouponText.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();

            Manager.Client.SendEventHit("Roulette", "Action", "Ad View_YouAppiAds", 1, false);
            Manager.Client.SendEventHit("YouAppiAds", "Continue", "adView", 1, false);

            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetErrorMsg("쿠폰이 지급되었습니다.");
        }
        else
        {
            CErrorMsgMold ErrorMsgMold = Instantiate(CGamePFDataMgr.GetInst().PFErrorMsgMold);
            ErrorMsgMold.SetAdvertisingErrorMsg(answer.reason, answer.result);
        }
    }
}
