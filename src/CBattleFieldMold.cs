/*
 * Drives the battle field menu, built on CMold, by switching between its mode panels. The mode
 * selector leads to ranking or friend battle, ranking leads to its matching panel, and each back
 * or cancel button reverses one step. Every switch plays a click sound first, the back buttons
 * also set the node chat emitter's isLobby to 1, and CloseAni plays the close animation before
 * calling the base Close. A separate panel chooses the battle mission type, which is stored as a
 * string on the player manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SocketIO;

public class CBattleFieldMold : CMold
{
    public GameObject mpBattleSelectPanel;

    /* 대전모드 게임모드 */
    public GameObject mpBattleModePanel;

    /* 친구전 대전 게임모드 */
    public GameObject mpFriendModePanel;
    public mpFriendFindPanel CmpFriendFindPanel;

    /* 랭킹전 게임모드 */
    public GameObject mpRankBattleModePanel;

    /* 랭킹전 매칭씬  */
    public GameObject mpRankBattleMatchingPanel;

    /* 초대 요청 */
    public CBattleInvitedMold mpBattleInvitedMold;

    public SocketIOComponent mpSocketIOComponent_chat;

    public mpRankBattlePanel mpRankBattleScript;

    public GameObject mpSetMissionTypePanel;

    public Animator mpAnimator;

    public void OnClickBtn_CloseBattleField()
    {
        SoundController.Sound.TabButtonClick();
        gameObject.SetActive(false);
    }

    public void OnClickBtn_RankingBattleMode()
    {
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(false);
        mpRankBattleModePanel.SetActive(true);
        // The ranking panel is activated before its script's Create runs.
        mpRankBattleScript.Create();
    }

    public void OnClickBtn_FriendBattleMode()
    {
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(false);
        mpFriendModePanel.SetActive(true);
    }

    public void OnClickBtn_FriendBattleMode_Back()
    {
        // isLobby is set before the panels switch; the ranking back button does the same.
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(true);
        mpFriendModePanel.SetActive(false);
    }

    public void OnClickBtn_RankBattleMode_Back()
    {
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(true);
        mpRankBattleModePanel.SetActive(false);
    }

    public void OnClickBtn_RankMatchStart()
    {
        SoundController.Sound.GoStageButtonInMain();
        mpRankBattleModePanel.SetActive(false);
        mpRankBattleMatchingPanel.SetActive(true);
    }

    public void OnClickBtn_RankMatchCancel()
    {
        SoundController.Sound.TabButtonClick();
        mpRankBattleModePanel.SetActive(true);
        mpRankBattleMatchingPanel.SetActive(false);
    }

    public void CloseAni()
    {
        SoundController.Sound.TabButtonClick();
        StartCoroutine(StartClose());       
    }

    IEnumerator StartClose()
    {
        mpAnimator.SetTrigger("close");
        // A quarter-second wait lets the close animation trigger play before Close runs.
        yield return new WaitForSeconds(0.25f);
        Close();
    }

    public void Click_SetMissionPanelOpen()
    {
        mpSetMissionTypePanel.SetActive(true);
    }

    public void Click_SetMissionPanelClose()
    {
        mpSetMissionTypePanel.SetActive(false);
    }

    public void Click_SetMission(string type)
    {
        // Stores the type as given; the string from the button is not checked here.
        CGamePlayerMgr.GetInst().mBattleMissionType = type;
        Debug.Log(CGamePlayerMgr.GetInst().mBattleMissionType);
    }
}
