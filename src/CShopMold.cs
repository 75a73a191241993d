/*
 * Drives the shop overlay and the currency bar. Create fills the currency texts, while Create2
 * instead wires the canvas camera and the continue panel for the play scene. Opening slides the
 * shop panel to y 0; closing slides it to y 10 and deactivates it 0.3 seconds later through
 * Invoke. setMoney triggers HeartSync, whose answer updates the shared heart values and restarts
 * the HeartCount coroutine, which ticks the refill time down once a second and asks the server
 * again when it reaches zero. On resume from a pause a running countdown is stopped and resynced.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 상점의 몰드
/// </summary>
public class CShopMold : MonoBehaviour
{
    public CScenePlayScene_UI mpCScenePlayScene_UI;

    /// <summary>
    /// Handle of the running HeartCount coroutine; kept so a new countdown can stop the old one and
    /// two never tick at once.
    /// </summary>
    private Coroutine co_StartHeartCount;

    public ShopManager ShopPanel;
    public ContinueUI mpContinueUI;
    public GameObject mpTopBar;

    /// <summary>
    /// Set on pause so the resume branch runs only after a real pause.
    /// </summary>
    private bool bPaused;

    public Text heart;
    public Text gold;
    public Text cash;
    public Text coupon;
    public Text heartTime;
    public Text heartMax;

    public GameObject UIBack;

    /// <summary>
    /// True between the open and close button handlers.
    /// </summary>
    public bool isShopOpen;
    /// <summary>
    /// 상점 몰드 생성 함수
    /// </summary>
    
    public void Create(){
        ShopPanel = GetComponentInChildren<ShopManager>();  
        ShopPanel.gameObject.SetActive(false);
        setMoney();
    }

    public void Create2(){
        ShopPanel = GetComponentInChildren<ShopManager>();
        ShopPanel.gameObject.SetActive(false);
        gameObject.GetComponent<Canvas>().worldCamera = mpCScenePlayScene_UI.mpGameController.mpMainCamera;

        // Requires Timer.timer and its ContinuePanel to exist when Create2 runs.
        mpContinueUI = Timer.timer.ContinuePanel.gameObject.GetComponent<ContinueUI>();
    }

    public void Open(){
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 상점 닫기
    /// </summary>
    public void Close(){
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 상점 열기 버튼
    /// </summary>
    public void OnClickBtn_ShopOpen(int i){
        // The top bar is toggled only in PlayScene; other scenes keep theirs as is.
        if (SceneManager.GetActiveScene().name.Equals("PlayScene"))
        {
            mpTopBar.SetActive(true);
            setMoney();
        }

        isShopOpen = true;

        SoundController.Sound.Click();

        ShopPanel.gameObject.SetActive(true);
        // Slides the panel to y 0 over 0.5 seconds after activating it, then ShopManager shows tab
        // i.
        iTween.MoveTo(ShopPanel.gameObject, iTween.Hash("y", 0, "time", 0.5f));
        ShopManager.shopmanager.open(i);

        UIBackUP();
    }

    public void UIBackUP()
    {
        UIBack.SetActive(true);
    }
    public void UIBackOff()
    {
        UIBack.SetActive(false);
    }

    /// <summary>
    /// 상점 닫기 버튼
    /// </summary>
    public void OnClickBtn_ShopClose(){
        if (SceneManager.GetActiveScene().name.Equals("PlayScene"))
        {
            mpTopBar.SetActive(false);
        }

        UIBackOff();
        isShopOpen = false;

        SoundController.Sound.Click();

        iTween.MoveTo(ShopPanel.gameObject, iTween.Hash("y", 10f, "time", 0.5f));

        // Open buy or failure popups are closed without sound so they are not left visible when
        // the shop opens again.
        if(ShopPanel.mpBuyPanel.isActiveAndEnabled){
            ShopPanel.mpBuyPanel.Close_NoSound();
        }

         if(ShopPanel.BuyFailedPanel.isActiveAndEnabled){
            ShopPanel.BuyFailedPanel.Close_NoSound();
        }
        // Called by name, so renaming ShopClose breaks the delayed deactivation; 0.3 seconds is
        // shorter than the 0.5-second slide.
        Invoke("ShopClose",0.3f);
    }

    public void ShopClose(){
        ShopPanel.gameObject.SetActive(false);
    }

    public void setMoney(){
        heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();
        HeartSync();
        // "#,##0" adds group separators, e.g. 12345 shows as "12,345".
        gold.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.coin.ToString("#,##0");
        cash.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint.ToString("#,##0");
        coupon.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.mainCoupon.ToString();
    }

    /// <summary>
    /// Posts a user.sync request; OnUserSyneAns handles the answer.
    /// </summary>
    public void HeartSync()
    {
        string tBaseUrl = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;

        Dictionary<string, string> tReqData = null;

        tReqData = new Dictionary<string, string>();

        UserSyneReq tReq = new UserSyneReq();
        tReq.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
        tReq.method = "user.sync";
        tReq.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;

        string tEncData = string.Empty;
        tEncData = JsonUtility.ToJson(tReq);
        tReqData.Add("data", tEncData);

        if (Application.version == "9.02")
        {
            tReqData.Add("version", Application.version);
        }

        CGameClient.GetInst().post(tBaseUrl, tReqData, this, OnUserSyneAns);
    }

    public void OnUserSyneAns(string tJsonString)
    {
        UserSyneAns tAns = JsonUtility.FromJson<UserSyneAns>(tJsonString);

        if (tAns.status == "ok")
        {
            // hpMax is updated first so the comparison below uses the server's maximum.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax != tAns.result.info.hpMax)
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax = tAns.result.info.hpMax;

            // Below the maximum the timer is shown and a fresh countdown starts from the server's
            // refill time; at or above it the timer is hidden and the max label shown.
            if (tAns.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
            {
                heartTime.gameObject.SetActive(true);
                heartMax.gameObject.SetActive(false);
            
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tAns.result.info.hp;
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = tAns.result.info.hpRefillTimeLeft;
                heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();
                heartTime.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft.ToString();

                // Stops any earlier countdown before starting a new one.
                if(co_StartHeartCount != null){
                    StopCoroutine(co_StartHeartCount);
                    co_StartHeartCount = null;
                }
      
                co_StartHeartCount = StartCoroutine(HeartCount());   
            }
            else
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hp = tAns.result.info.hp;
                heart.text = CGamePlayerMgr.GetInst().mLoginAns.result.info.hp.ToString();
                heartTime.gameObject.SetActive(false);
                heartMax.gameObject.SetActive(true);
            }
        }
    }

    // ★시간 감소 코드
    IEnumerator HeartCount()
    {
        // Runs while hearts are below the maximum, lowering hpRefillTimeLeft by one each second.
        while (CGamePlayerMgr.GetInst().mLoginAns.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
        {

            // At zero the time is clamped and the server is asked for the new heart count instead
            // of counting further.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft <= 0)
            {
                CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = 0;
                StopCoroutine(co_StartHeartCount);
                HeartSync();
                
                break;
            }


            CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft - 1;

            // Seconds to minutes and seconds with hours dropped, e.g. 125 gives "02 : 05", and
            // 3725 also gives "02 : 05".
            int tmm = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft % 3600 / 60;
            int tss = CGamePlayerMgr.GetInst().mLoginAns.result.info.hpRefillTimeLeft % 3600 % 60;
            heartTime.text = string.Format("{0:00} : {1:00}",tmm, tss);
            yield return new WaitForSeconds(1);
        }

        yield return null;
        
    }


    // Home 버튼 등을 눌러 다른 화면으로 넘어갈시 타이머 체크
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            bPaused = true;
        }
        else if (bPaused)
        {
            bPaused = false;

            // The countdown does not advance while the app is paused, so on resume a started
            // countdown is stopped and the server value fetched again.
            if (CGamePlayerMgr.GetInst().mLoginAns.result.info.hp < CGamePlayerMgr.GetInst().mLoginAns.result.info.hpMax)
            {
                if (co_StartHeartCount != null)
                {
                    StopCoroutine(co_StartHeartCount);
                    HeartSync();
                }
            }
        }
    }

}
