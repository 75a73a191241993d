/*
 * Runs a notice window with two tabs, patch notes and events, switching matching on/off button
 * objects and panels. Open hides the options and shows this window. It then decides the "new"
 * marker by comparing the first patch notice's regTime with the value saved under the "Patch"
 * PlayerPrefs key. Open then always moves to the patch tab, and viewing that tab saves the same
 * regTime, so the marker stays off until a notice with a different first regTime arrives. Close
 * hides the window and calls back into MainManager.
 */
using System;
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class CNoticeEventMold : MonoBehaviour
{
    public MainManager mpMainManager;
    public CNoticeEventContent mpNoticeEventContent;
    public CNoticePatchContent mpNoticePatchContent;

    public GameObject mpNewPanel;
    public GameObject mpNoticeEventPanel;
    public GameObject mpNoticePatchPanel;

    public GameObject mpEventBtnOn;
    public GameObject mpEventBtnOff;
    public GameObject mpPatchBtnOn;
    public GameObject mpPatchBtnOff;
    /// <summary>
    /// Left empty; each tab's content is built by its own Create when the tab is selected.
    /// </summary>
    public void Create()
    {

    }

    public void NewPanelOpen()
    {
        mpNewPanel.SetActive(true);
    }
    public void NewPanelClose()
    {
        mpNewPanel.SetActive(false);
    }

    public void Open()
    {
        mpMainManager.OptionClose();
        this.gameObject.SetActive(true);
     
       
        // With no patch notices there is nothing unseen, so the marker is hidden.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length > 0)
        {
            // A missing key returns an empty string, so any real regTime differs from it and the
            // marker shows on first use.
            if (PlayerPrefs.GetString("Patch") != CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[0].regTime)
            {
                NewPanelOpen();
            }
            else
            {
                NewPanelClose();
            }
        }
        else
        {
            NewPanelClose();
        }
       
        // Selecting the patch tab saves the current regTime and hides the marker within this same
        // call.
        OnClickBtn_NoticePatch();
    }
    public void OnClickBtn_NoticeEvent()
    {
        mpEventBtnOn.SetActive(true);
        mpEventBtnOff.SetActive(false);
        mpPatchBtnOn.SetActive(false);
        mpPatchBtnOff.SetActive(true);
        mpNoticePatchPanel.SetActive(false);
        mpNoticeEventPanel.SetActive(true);
        mpNoticeEventContent.Create();
    }
    public void OnClickBtn_NoticePatch()
    {
        if(CGamePlayerMgr.GetInst().mLoginAns.result.notice2List.Length > 0)
        {
            PlayerPrefs.SetString("Patch", CGamePlayerMgr.GetInst().mLoginAns.result.notice2List[0].regTime);
        }
        NewPanelClose();
        mpEventBtnOn.SetActive(false);
        mpEventBtnOff.SetActive(true);
        mpPatchBtnOn.SetActive(true);
        mpPatchBtnOff.SetActive(false);
        mpNoticePatchPanel.SetActive(true);
        mpNoticeEventPanel.SetActive(false);
        // CNoticePatchContent.Create only builds rows while its list is empty, so switching tabs
        // again reuses the existing rows.
        mpNoticePatchContent.Create();
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
        mpMainManager.FBGiftEvent();

    }
    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }
    public void OnClickBtn_ToDayEnd()
    {
        // Saved as eight digits in yyyyMMdd form, taken from the device's local clock.
        string sNewDate = DateTime.Now.ToString("yyyyMMdd");
        PlayerPrefs.SetString("ToDay", sNewDate);
        mpMainManager.NoticeClose();
    }
    public void TabSound()
    {
        SoundController.Sound.TabButtonClick();
    }
}
