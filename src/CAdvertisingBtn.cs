/*
 * Represents one entry in the ad-video list. The list mold injects its owner and notice, then
 * SetImg loads the thumbnail and records whether the reward was already claimed. A click does one
 * of three things: it flashes the watched overlay, it opens the player and downloads the video on
 * a local network connection, or it hands the notice to the warning popup. SetRouletteInfo must
 * run before SetImg, which reads the notice.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public class CAdvertisingBtn : MonoBehaviour
{
    private NoticeListVideoAns.NoticeList mNoticeList;
    private CAdvertisingMold mpAdvertisingMold;
    public Image mpSawImg;
    public Image mpImg;

    public GameObject mpSawPanel;

    /// <summary>
    /// A value of 1 means this ad's reward has already been claimed; any other value lets a click
    /// start playback.
    /// </summary>
    public int mIsVideoReward;

    public void OnClickBtn_AdvertisingBtn()
    {
        if (mIsVideoReward == 1)
        {
            //기존에 시청한 갑고 옅은 표현
            StartCoroutine(SawPanelEvent());
        }
        else
        {
            // Playback starts only on a Wi-Fi or wired connection; mobile data and no connection
            // both go to the warning popup instead.
            if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                mpAdvertisingMold.mpMiniGame.mIsGameIng = true;
                mpAdvertisingMold.mpAdvertisingView.Open();
                mpAdvertisingMold.mpAdvertisingView.DownVideo(mNoticeList);
            }
            else
            {
                mpAdvertisingMold.mpWarning.SetRouletteInfo(mNoticeList);
                mpAdvertisingMold.mpWarning.Open();
            }
        }
    }

    private IEnumerator SawPanelEvent()
    {
        mpSawPanel.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        mpSawPanel.SetActive(false);
    }

    public void SetRouletteInfo(NoticeListVideoAns.NoticeList tNoticeList)
    {
        mNoticeList = tNoticeList;
    }

    public void SetImg(int tCooltime)
    {
        CGameClient.GetInst().eqImg(mNoticeList.imgUrlVideo, mpAdvertisingMold, mpImg, mNoticeList.id, mNoticeList.regTime, 0);

        if (tCooltime == 1)
        {
            mIsVideoReward = tCooltime; 
            mpSawImg.gameObject.SetActive(true);
        }
        else
        {
            mIsVideoReward = tCooltime;
            mpSawImg.gameObject.SetActive(false);
        }
    }

    public void SetAdvertisingMold(CAdvertisingMold tpAdvertisingMold)
    {
        mpAdvertisingMold = tpAdvertisingMold;
    }

    public void Destroy()
    {
        mNoticeList = null;
        mpAdvertisingMold = null;
        mpImg = null;
        mpSawImg = null;
        // Calls Object.Destroy on the GameObject, after the references are cleared so this
        // component no longer holds the notice or the mold.
        Destroy(gameObject);
    }
}
