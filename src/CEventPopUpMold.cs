/*
 * Shows saved event pop-ups one after another, or a single one picked by id from a notice. The
 * pop-up records are JSON strings in PlayerPrefs under EventPopUp_1 to EventPopUp_N, where N is
 * CGamePlayerMgr's mEventPopUpCount. Panels wait in a queue. Each panel's Destroy calls back
 * StartNextEvent, which either opens the next panel or closes the mold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CEventPopUpMold : CMold
{
    public Queue<CEventPopupPanel> mQueueEventPopupPanel;

    /// <summary>
    /// Set on the notice path. StartNextEvent then closes the mold after the first panel instead of
    /// opening more.
    /// </summary>
    private bool mIsNotiNotice = false;


    public void QueueEventPopupPanelCreate()
    {
        gameObject.SetActive(true);
        mIsNotiNotice = false;
        mQueueEventPopupPanel = new Queue<CEventPopupPanel>();

        for (int i = 0; i < CGamePlayerMgr.GetInst().mEventPopUpCount; i++)
        {

            // Records whose ToDay equals today's yyyyMMdd, as written by the panel's
            // close-for-today button, are skipped for the rest of that day.
            if (JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + (i + 1))).ToDay.Equals(System.DateTime.Now.ToString("yyyyMMdd")))
            {

            }
            else
            {
                CEventPopupPanel tempPanel = Instantiate<CEventPopupPanel>(CGamePFDataMgr.GetInst().PFEventPopupPanel);
                tempPanel.transform.SetParent(this.transform);
                tempPanel.mEventPopupSave = JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + (i + 1)));
                tempPanel.SetEventPopUpMold(this);
                tempPanel.SetImage();


                mQueueEventPopupPanel.Enqueue(tempPanel);
            }
        }

        StartNextEvent();
    }

    //* 공지내용 보여주고, url로 넘기기
    public void NotiNoticeIndexClick(int tId, string tUrl)
    {
        mIsNotiNotice = true;
        mQueueEventPopupPanel = new Queue<CEventPopupPanel>();

        bool isnoEvent = true;

        for (int i = 0; i < CGamePlayerMgr.GetInst().mEventPopUpCount; i++)
        {

            if (JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + (i + 1))).Id == tId)
            {
                isnoEvent = false;
                CEventPopupPanel tempPanel = Instantiate<CEventPopupPanel>(CGamePFDataMgr.GetInst().PFEventPopupPanel);
                tempPanel.transform.SetParent(this.transform);
                tempPanel.transform.localPosition = new Vector3(0, 0, 0);
                tempPanel.mEventPopupSave = JsonUtility.FromJson<CEventPopupSave>(PlayerPrefs.GetString("EventPopUp_" + (i + 1)));
                tempPanel.SetEventPopUpMold(this);
                tempPanel.SetImage();


                mQueueEventPopupPanel.Enqueue(tempPanel);
            }
        }

        // When no record has this id, the mold closes and the notice link opens in the browser
        // instead.
        if (isnoEvent)
        {
            Close();
            Application.OpenURL(tUrl);
        }
        else
        {
            // Only the first matching panel is opened here. Once it is destroyed, StartNextEvent
            // closes the mold.
            mQueueEventPopupPanel.Dequeue().Open();
        }
        

    }


    public void StartNextEvent()
    {
        if (mIsNotiNotice)
        {
            Close();
        }
        else
        {

            StartCoroutine(NextEvent());
        }
    }

    IEnumerator NextEvent()
    {
        if (mQueueEventPopupPanel.Count > 0)
        {
            mQueueEventPopupPanel.Dequeue().Open();
        }
        else
        {
            // With the queue drained, the first-patch mold's content is set before this mold
            // closes.
            MainManager.main.mpFirstPatchMold.SetContent();
            Close();
        }
        yield return null;
    }
}
