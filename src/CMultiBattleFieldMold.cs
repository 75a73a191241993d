/*
 * Controls the multiplayer battle menu. Mode buttons switch between the battle-mode panel and the
 * friend-mode panel, and other buttons show or hide the room list, room creation, invite and
 * ranking-battle panels. Closing plays an animation before the inherited Close runs.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SocketIO;
using SimpleJSON;

public class CMultiBattleFieldMold : CMold
{
    public GameObject mpBattleModePanel;
    public CMultiBattleRoomListPanel mpRoomListPanel;
    public CMultiBattleRoomCreatePanel mpRoomCreatePanel;
    public mpFriendFindPanel CmpFriendFindPanel;
    public GameObject mpFriendModePanel;

    public CbattleRoomMold battleRoomMold;
    public CMultiBattleInviteListPanel mpInvitePanel;
    public CMultiRankBattleListPanel mpCMultiRankBattleListPanel;

    public SocketIOComponent mpSocketIOComponent_chat;

    public Animator mpAnimator;

    public void CloseAni()
    {
        StartCoroutine(StartClose());
    }

    /// <summary>
    /// Fires the "close" trigger and waits 0.25 seconds so the animation can play before Close
    /// hides the mold.
    /// </summary>
    IEnumerator StartClose()
    {
        mpAnimator.SetTrigger("close");
        yield return new WaitForSeconds(0.25f);
        Close();
    }


    public void OnClickBtn_FriendBattleMode()
    {
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(false);
        mpFriendModePanel.SetActive(true);
    }

    public void OnClickBtn_FriendBattleMode_Back()
    {
        // Going back marks the chat socket emitter as being in the lobby before the panels swap.
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
        SoundController.Sound.TabButtonClick();
        mpBattleModePanel.SetActive(true);
        mpFriendModePanel.SetActive(false);
    }

    public void OnClick_Open_FriendBattle()
    {
        // The room list is shown first and then asked to fill itself.
        mpRoomListPanel.gameObject.SetActive(true);
        mpRoomListPanel.SetRoomList();
    }
    public void OnClick_Close_FriendBattle()
    {
        mpRoomListPanel.gameObject.SetActive(false);
    }

    public void OnClick_Open_RoomCreatePanel()
    {
        mpRoomCreatePanel.gameObject.SetActive(true);
    }


    public void OnClick_Close_RoomCreatePanel()
    {
        mpRoomCreatePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Room creation hands off to the battle room mold, then hides the creation panel.
    /// </summary>
    public void OnClick_RoomCreate()
    {
        battleRoomMold.BattleRoomEnter(true);
        mpRoomCreatePanel.gameObject.SetActive(false);
    }

    public void OnClick_Close_Room()
    {
    }

    public void OnClick_Close_InvitePanel()
    {
        mpInvitePanel.gameObject.SetActive(false);
    }

    public void OnClickBtn_RankingBattleMode()
    {
        SoundController.Sound.TabButtonClick();
        mpCMultiRankBattleListPanel.gameObject.SetActive(true);
        // Create is called after activation, so the list fills once it is visible.
        mpCMultiRankBattleListPanel.GetComponent<CMultiRankBattleListPanel>().Create();
    }

    public void OnClick_Close_RankBattleList()
    {
        mpCMultiRankBattleListPanel.gameObject.SetActive(false);
        SoundController.Sound.TabButtonClick();
    }


    public void TEST_CREATE()
    {
        
    }

    /// <summary>
    /// Whatever argument is passed, the stored mission type ends up as "0".
    /// </summary>
    public void Click_SetMission(string type)
    {
        if(type != "0")
        {
            type = "0";
        }
        CGamePlayerMgr.GetInst().mBattleMissionType = type;
    }
}
