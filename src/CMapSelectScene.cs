/*
 * Runs the map-select screen. Start resets the global action and the time scale, gives every mold
 * a reference to this scene, and starts a coroutine that creates the molds and then allows input.
 * Update sends the Escape key to whichever overlay is open, or to the home button when none is
 * open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SA.Analytics.Google;
using Facebook.Unity;

public class CMapSelectScene : MonoBehaviour {
    public CMapSelectMold mpMapSelectMold;
    public CMapInfoPopUpMold mpMapInfoPopUpMold;
    public CMapMoveMold mpMapMoveMold;
    public CLoadingMold mpLoadingMold;
    public CSmallMapMold mpSmallMapMold;
    public CShopMold mpShopMold;
    public int mStage;
    public CMapEventStageMold mpMapEventStageMold;
    public GameObject back;


    private bool isLoading = true;

    // Start is called before the first frame update
    void Start()
    {
        GameController.action = null;
        Time.timeScale = 1.0f;
        mpMapSelectMold.SetMapSelectScene(this);
        mpMapInfoPopUpMold.SetMapSelectScene(this);
        mpMapMoveMold.SetMapSelectScene(this);
        mpSmallMapMold.SetMapSelectScene(this);
        // CMapSelectMold.Create reaches back through this scene, so the references are set before
        // the loading coroutine runs.
        StartCoroutine(MapSelectLoading());
    }

    // Update is called once per frame
    void Update()
    {
        BackPress();
    }

    //백버튼
    private void BackPress()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape is ignored until loading finishes. Each press closes only the first open
            // overlay, in the order shop, map info popup, minimap, event map info.
            if(isLoading == false)
            {
                if(mpShopMold.isShopOpen==false && mpMapInfoPopUpMold.isMapInfoPopUp==false && mpMapMoveMold.isMinimMapOpen == false && mpMapEventStageMold.mpMapEventMapInfoMold.gameObject.activeInHierarchy == false)
                {
                    mpMapMoveMold.OnClickBtn_Home();
                }
                else if(mpShopMold.isShopOpen == true)
                {
                    mpShopMold.OnClickBtn_ShopClose();
                }
                else if(mpMapInfoPopUpMold.isMapInfoPopUp == true)
                {
                    mpMapInfoPopUpMold.Close();
                }
                else if(mpMapMoveMold.isMinimMapOpen == true)
                {
                    mpMapMoveMold.MinimapClose();
                }
                else if(mpMapEventStageMold.mpMapEventMapInfoMold.gameObject.activeInHierarchy == true)
                {
                    mpMapEventStageMold.mpMapEventMapInfoMold.CloseAni();
                }
            }
        }
    }

    //로딩
    IEnumerator MapSelectLoading()
    {
        MusicController.Music.audiosource.volume = 1.0f;
        // 맵셀렉 생성 
        mpMapInfoPopUpMold.Create();
        mpMapSelectMold.Create();
        mpShopMold.Create();
        mpMapMoveMold.Create();
        mpSmallMapMold.Create();
        back.SetActive(true);
        // All creation runs synchronously before the single yield, so isLoading clears in the
        // coroutine's first step.
        isLoading = false;
        Manager.Client.SendScreenHit("Stage Screen");
        yield return null;
    }

    public void OnDestroy()
    {
        // Frees assets that are no longer referenced once the scene object is destroyed.
        Resources.UnloadUnusedAssets();
    }

}
