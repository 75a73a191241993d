/*
 * Hosts two tabs, the full winner list and the player's own wins, and slides its panel in and out
 * with iTween. Create must run first so that both tab panels get this mold as their back
 * reference. Each tab button hides the other tab and its highlight, then opens and rebuilds its
 * own panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CWinListMold : CMold {

	public MainManager mpMainManager;

    public Button mpWinListBtn;
    public Button mpWinListMyBtn;
    public CWinListPanel mpWinListPanel;
    public CWinListMyPanel mpWinListMyPanel;

    public GameObject mpWinListBtnOn;
    public GameObject mpWinListMyBtnOn;

    public GameObject mpWinListPanel_;

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    public override void Open()
    {
        mpMainManager.OptionClose();
        gameObject.SetActive(true);
        // Opening slides the panel to y 0 over 0.4 s and always starts on the full winner list
        // tab.
        iTween.MoveTo(mpWinListPanel_, iTween.Hash("y", 0, "time", 0.4f));
        OnClickBtn_WinListBtn();
    }

    public override void Close()
    {
        gameObject.SetActive(false);
    }

    public void PanelClose()
    {
        SoundController.Sound.Click();
        iTween.MoveTo(mpWinListPanel_, iTween.Hash("y", 10, "time", 0.4f));
        // Close runs after 0.3 s, slightly before the 0.4 s slide to y 10 ends.
        Invoke("Close", 0.3f);
    }

    public void Create()
    {
        mpWinListPanel.SetWinListMold(this);
        mpWinListMyPanel.SetWinListMold(this);
    }

    public void OnClickBtn_WinListBtn()
    {
        SoundController.Sound.TabButtonClick();
        mpWinListMyPanel.Close();
        mpWinListMyBtnOn.SetActive(false);

        mpWinListBtnOn.SetActive(true);
        mpWinListPanel.Open();
        mpWinListPanel.Create();
    }

    public void OnClickBtn_WinListMyBtn()
    {
        SoundController.Sound.TabButtonClick();
        mpWinListPanel.Close();
        mpWinListBtnOn.SetActive(false);

        mpWinListMyBtnOn.SetActive(true);
        mpWinListMyPanel.Open();
        mpWinListMyPanel.Create();
    }

    public void OnClickbtn_FeedShare()
    {
        // The share link is winnerMyUrl with zone and pid appended as a query. new Uri throws if
        // the result is not a valid absolute URI.
        string str_link = CGamePlayerMgr.GetInst().mLoginAns.result.winnerMyUrl + "?zone=" + CGamePlayerMgr.GetInst().mZoneAns.result.zone + "&pid="
          + CGamePlayerMgr.GetInst().mLoginAns.result.info.id;

        Uri link = new Uri(str_link);

        Facebook.Unity.FB.FeedShare("", link, "", "", "", null, "");
    }
}
