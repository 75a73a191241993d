/*
 * Shows one event mission: its progress, reward text and image, new and cleared markers, and a
 * countdown to its closing time. SetMissionContent fills the view and restarts the CloseTime
 * coroutine, which rewrites the remaining time every second until it reaches zero and then shows
 * the main mission reload object. A click sends the player to the screen named by the mission's
 * link scene, and pausing the app closes the mission view.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Text;

public class CEventMissionContent : MonoBehaviour
{
    public Image mpMissionImg;
    public Text mpMissionTitle;
    public Text mpMissionCnt;
    public Slider mpMissionSlider;
    public Text mpMissionRemainTime;        //남은시간
    public Text mpMissionDesc;
    public GameObject mpMissionWinnerButton;
    public string mpLinkScene;
    public GameObject mpIsNew;

    private string tUrl;
    /// <summary>
    /// Seconds until the mission closes; CloseTime lowers it by one per second.
    /// </summary>
    int mCloseTime;
    Coroutine co_StartCloseTime;

    readonly int daypersecond = 86400;
    bool bPaused;

    public void SetMissionContent(EventMissionAns.EventMissionList tpMissionList)
    {
        int tCnt = tpMissionList.cnt;
        int tCntTot = tpMissionList.cntTot;
        mpLinkScene = tpMissionList.linkScene;

        // An empty link scene hides the winner button; a non-empty one does not re-show it here.
        if (mpLinkScene == string.Empty)
        {
            mpMissionWinnerButton.SetActive(false);
        }

        StringBuilder tStr = new StringBuilder();

        // The first child of the mission image is the cleared marker.
        GameObject tpMissionClearImg =(mpMissionImg.transform.GetChild(0)).gameObject;

        if (tpMissionList.isNew == 1)
        {
            mpIsNew.SetActive(true);
        }
        else
        {
            mpIsNew.SetActive(false);
        }


        // Counts as cleared when the count reaches or passes the total, for example 5 of 5.
        if (tCnt >= tCntTot)
        {
            tpMissionClearImg.SetActive(true);
        }
        else
        {
            tpMissionClearImg.SetActive(false);
        }

        mpMissionDesc.text = tpMissionList.txtPrize;
        mpMissionSlider.maxValue = tCntTot;
        mpMissionSlider.value = tCnt;
        tStr.Append(tpMissionList.cnt.ToString());
        tStr.Append("/");
        tStr.Append(tpMissionList.cntTot.ToString());
        mpMissionTitle.text = tpMissionList.desc;
        mpMissionCnt.text = tStr.ToString();
        SetMissionPrezeImg(tpMissionList.urlPrize);

        mCloseTime = tpMissionList.closedate;
        // Any running countdown is stopped first so reusing this content for another mission does
        // not leave two coroutines writing the same text.
        if (co_StartCloseTime != null)
        {
            StopCoroutine(co_StartCloseTime);
            co_StartCloseTime = null;
        }

        co_StartCloseTime = StartCoroutine(CloseTime());
        tUrl = tpMissionList.link;

    }

    void SetMissionPrezeImg(string tUrl)
    {
        if (tUrl != string.Empty)
        {
            CGameClient.GetInst().EventItemImg(tUrl, this, mpMissionImg);
        }
    }

    IEnumerator CloseTime()
    {
        while (true)
        {
            // At zero or below the loop ends without writing any time text.
            if (mCloseTime <= 0)
            {
                StopCoroutine(co_StartCloseTime);
                co_StartCloseTime = null;
                break;
            }

            // Splits the seconds into days, hours, minutes and seconds; for example 90061 gives 1
            // day, delHour 3661 then 1, delMin 61 then 1, and delSec 1.
            int tdd = mCloseTime / 3600 / 24;
            int delHour = mCloseTime - tdd * daypersecond;
            int hour = delHour / 3600;
            int delMin = delHour - hour * 3600;
            int min = delMin / 60;
            int delSec = delMin - min * 60;
            delHour = delHour / 3600;
            delMin = delMin / 60;
            
            // With days left, days, hours and minutes are shown; otherwise hours and minutes, then
            // minutes and seconds, and finally seconds alone.
            if (tdd > 0)
            {
                mpMissionRemainTime.text = string.Format("{0:0}일 {1:0}시간 {2:0}분", tdd, delHour, delMin);
            }
            else if (delHour > 0)
            {
                mpMissionRemainTime.text = string.Format("{0:0}시간 {1:0}분", delHour, delMin);
            }
            else if (delMin > 0)
            {
                mpMissionRemainTime.text = string.Format("{0:0}분 {1:0}초", delMin, delSec);
            }
            else
            {
                mpMissionRemainTime.text = string.Format("{0:0}초", delSec);
            }

            // The counter drops after the wait, so each shown value stays up for about a second.
            yield return new WaitForSeconds(1.0f);
            mCloseTime--;
        }
        if (mCloseTime <= 0)
        {
            // After the countdown ends, the main mission view's reload object is shown.
            MainManager.main.mpEventMissionMold.mpEventMissionContent_Main.mpMissionReLoad.SetActive(true);
        }
        yield return null;
    }


    public void MainMissionBtn_link()
    {
        Application.OpenURL(tUrl);
    }

    public void OnClick_Btn()
    {
        // Each known link scene closes the mission view first and then opens its target; an
        // unknown value does nothing.
        if (mpLinkScene.Equals("stage"))
        {
            MainManager.main.MissionClose();
            MainManager.main.GameStart(0);
        }
        else if(mpLinkScene.Equals("battle"))
        {
            MainManager.main.MissionClose();
            MainManager.main.OnClickMenu_BattleField();
        }
        else if(mpLinkScene.Equals("battle_ranking"))
        {
            MainManager.main.MissionClose();
            MainManager.main.OnClickMenu_BattleField();
            // Ranking battle opens the battle field first and then switches it to ranking mode.
            MainManager.main.mpBattleFieldMold.OnClickBtn_RankingBattleMode();
        }
        else if (mpLinkScene.Equals("collection"))
        {
            MainManager.main.MissionClose();
            MainManager.main.OnClickBtn_CollectionMold();
        }
        else if (mpLinkScene.Equals("character"))
        {
            MainManager.main.MissionClose();
            MainManager.main.OnClickBtn_CharMold();
        }
        else if (mpLinkScene.Equals("friends"))
        {
            MainManager.main.MissionClose();
            MainManager.main.FriendListOpen();
        }
    }

    /// <summary>
    /// Pausing the app closes the mission view; bPaused only records the pause and is cleared on
    /// resume.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if(pause)
        {
            bPaused = true;
            MainManager.main.MissionClose();
        }
        else
        {
            if (bPaused)
            {
                bPaused = false;
            }
        }

    }
}
