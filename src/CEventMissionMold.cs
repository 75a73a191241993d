/*
 * Drives a mission window with three tabs, each made of an on/off button pair, a panel and a
 * content object. Open hides the options, shows the window, selects the daily tab and lights the
 * "new" badges from the login answer held by CGamePlayerMgr. Each tab handler swaps the six button
 * images and three panels, hands this object to that tab's content and calls its Create,
 * recomputes the main mission button's badge from the three new-mission counters, and disables
 * only the selected tab's Button. The user-info warning panel is opened by the daily tab once per
 * isInfoShow request, or directly, and is closed by its two answer handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class CEventMissionMold : MonoBehaviour
{
    public MainManager mpMainManager;

    public GameObject mpDailyBtnOn;
    public GameObject mpDailyBtnOff;
    public GameObject mpWeeklyBtnOn;
    public GameObject mpWeeklyBtnOff;
    public GameObject mpMonthlyBtnOn;
    public GameObject mpMonthlyBtnOff;

    //미션 패널들
    public GameObject mpDailyMissionPanel;
    public GameObject mpWeeklyMissionPanel;
    public GameObject mpMonthlyMissionPanel;

    //new 패널들
    public GameObject mpDailyNew;
    public GameObject mpWeeklyNew;
    public GameObject mpMonthlyNew;

    //상단 메뉴 활성화 여부
    public Button DailyButton;
    public Button WeeklyButton;
    public Button EventButton;

    //유저정보 갱신 유무

    public bool isInfoShow = false;

    public CEventDailyMissionContent_Main mpEventDailyMissionContent_Main;
    public CEventWeeklyMissionContent_Main mpEventWeeklyMissionContent_Main;
    public CEventMissionContent_Main mpEventMissionContent_Main;

    public CDailySubMissionContent mpDailySubMissionContent;

    public GameObject mpUserInfoWarningPanel;

    public void Create()
    {

    }

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    public void Open()
    {
        mpMainManager.OptionClose();
        gameObject.SetActive(true);
        // The tab is selected without TabSound, so opening the window makes no click.
        // DailyMissionOpenTab is the route that plays the sound.
        OnClickBtn_DailyMission();

        // Badges are only switched on here. Any counter above zero shows its badge, and a zero
        // leaves the badge as it already was.
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay > 0)
            mpDailyNew.SetActive(true);
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek > 0)
            mpWeeklyNew.SetActive(true);
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent > 0)
            mpMonthlyNew.SetActive(true);
    }

    public void DailyMissionOpenTab()
    {
        TabSound();
        OnClickBtn_DailyMission();
    }

    public void OnClickBtn_DailyMission()
    {
        mpDailyBtnOn.SetActive(true);
        mpDailyBtnOff.SetActive(false);
        mpWeeklyBtnOn.SetActive(false);
        mpWeeklyBtnOff.SetActive(true);
        mpMonthlyBtnOn.SetActive(false);
        mpMonthlyBtnOff.SetActive(true);

        mpDailyMissionPanel.SetActive(true);
        mpWeeklyMissionPanel.SetActive(false);
        mpMonthlyMissionPanel.SetActive(false);

        // The content object is given this mold before Create and is rebuilt on every tab
        // selection, not only the first.
        mpEventDailyMissionContent_Main.SetEventMissionMold(this);
        mpEventDailyMissionContent_Main.Create();
        // 미션 완료시, 간헐적으로 정상적으로 갱신 되지 않는 버그로 추가
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent > 0)        
            mpMainManager.mpMissionBtn.NewPanelOpen();
        else
            mpMainManager.mpMissionBtn.NewPanelClose();

        // The selected tab's button is made non-interactable so it cannot be pressed again while
        // its panel is shown. The other two stay clickable.
        DailyButton.interactable = false;
        WeeklyButton.interactable = true;
        EventButton.interactable = true;

       
        if (isInfoShow)
        {
            // GetInt falls back to 0 when the isphone key was never saved, so a missing key also
            // shows the warning panel.
            if (PlayerPrefs.GetInt("isphone", 0) == 0)
            {
                isInfoShow = false;
                mpUserInfoWarningPanel.SetActive(true);
            }
            else
            {
                isInfoShow = false;
            }

        }
    }

    /// <summary>
    /// Follows the same sequence as the daily tab, but it plays TabSound itself and never looks at
    /// isInfoShow.
    /// </summary>
    public void OnClickBtn_WeeklyMission()
    {
        TabSound();
        mpDailyBtnOn.SetActive(false);
        mpDailyBtnOff.SetActive(true);
        mpWeeklyBtnOn.SetActive(true);
        mpWeeklyBtnOff.SetActive(false);
        mpMonthlyBtnOn.SetActive(false);
        mpMonthlyBtnOff.SetActive(true);

        mpDailyMissionPanel.SetActive(false);
        mpWeeklyMissionPanel.SetActive(true);
        mpMonthlyMissionPanel.SetActive(false);
        mpEventWeeklyMissionContent_Main.SetEventMissionMold(this);
        mpEventWeeklyMissionContent_Main.Create();

        // 미션 완료시, 간헐적으로 정상적으로 갱신 되지 않는 버그로 추가
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent > 0)
            mpMainManager.mpMissionBtn.NewPanelOpen();
        else
            mpMainManager.mpMissionBtn.NewPanelClose();


        DailyButton.interactable = true;
        WeeklyButton.interactable = false;
        EventButton.interactable = true;
    }

    /// <summary>
    /// The monthly tab is backed by the event content object and shares the isNewMissionEvent
    /// counter with the mpMonthlyNew badge set in Open.
    /// </summary>
    public void OnClickBtn_MonthlyMission()
    {
        TabSound();
        mpDailyBtnOn.SetActive(false);
        mpDailyBtnOff.SetActive(true);
        mpWeeklyBtnOn.SetActive(false);
        mpWeeklyBtnOff.SetActive(true);
        mpMonthlyBtnOn.SetActive(true);
        mpMonthlyBtnOff.SetActive(false);

        mpDailyMissionPanel.SetActive(false);
        mpWeeklyMissionPanel.SetActive(false);
        mpMonthlyMissionPanel.SetActive(true);
        mpEventMissionContent_Main.SetEventMissionMold(this);
        mpEventMissionContent_Main.Create();

        // 미션 완료시, 간헐적으로 정상적으로 갱신 되지 않는 버그로 추가
        if (CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionDay + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionWeek + CGamePlayerMgr.GetInst().mLoginAns.result.info.isNewMissionEvent > 0)
            mpMainManager.mpMissionBtn.NewPanelOpen();
        else
            mpMainManager.mpMissionBtn.NewPanelClose();


        DailyButton.interactable = true;
        WeeklyButton.interactable = true;
        EventButton.interactable = false;
    }

    // Daily?Weekly?Monthly들어갈때 사운드
    public void TabSound()
    {
        SoundController.Sound.TabButtonClick();
    }

    public void TEST_BUTTON()
    {
        mpDailySubMissionContent.TEST_listAdd();
    }

    /// <summary>
    /// Hides the warning before handing over to the main manager's data screen.
    /// </summary>
    public void UserInfo_go()
    {
        mpUserInfoWarningPanel.SetActive(false);
        mpMainManager.OnClickBtn_DataOpen();
    }

    public void UserInfo_cancel()
    {
        mpUserInfoWarningPanel.SetActive(false);
    }

    public void UserInfo_Open()
    {
        mpUserInfoWarningPanel.SetActive(true);
    }
    
}
