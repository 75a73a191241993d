/*
 * Runs a 30-second wait panel while a room invite is pending and tears down the room connection
 * when the wait ends. SetReaminTime marks the chat socket as waiting and starts the countdown
 * coroutine, which also sets isLobby to 0. When the count reaches zero the countdown calls
 * WaitingClose. The three close methods share the teardown steps but differ in the isLobby value
 * they restore and in whether they stop the matching panel and show the cancellation notice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CInvitorNoticePanel : MonoBehaviour
{
	public Text mpRemainText;
	public Text mpInfoText;

	IEnumerator Co_remain = null;

	public void SetReaminTime()
	{

		NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite = true;
		Co_remain = Co_RemainTimeSet();
		StartCoroutine(Co_remain);
	}

	IEnumerator Co_RemainTimeSet()
	{
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 0;
		// Counts down from 30; after two ticks, at 28, the info text switches to the room-creation
		// message.
		int time = 30;
		mpRemainText.text = "30";

		while (true)
		{
			yield return new WaitForSeconds(1);
			time--;
			// WaitingClose deactivates this object, which stops its coroutines in Unity, so the
			// loop ends after this pass writes 0 to the text.
			if (time <= 0)
			{
				SetOffRemainTime();
			}
			mpRemainText.text = time.ToString();

			if(time == 28)
			{
				SetInfoText("방 생성 중 . . .\n");		
			}

		}
	}

	public void SetOffRemainTime()
	{
		WaitingClose();
	}

	public void SetInfoText(string str)
	{
		mpInfoText.text = str;
	}

	/// <summary>
	/// Timeout path: restores isLobby to 1 and, unlike the other two close methods, shows the
	/// friend-find notice that room creation was cancelled.
	/// </summary>
	public void WaitingClose()
	{
		Debug.Log("Waiting Close");
		StopCoroutine(Co_RemainTimeSet());
		Co_remain = null;
		MainManager.main.mpMultiBattleFieldMold.mpCMultiRankBattleListPanel.StopCoroutin_ShowMatchingPanel();
		MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().Disconnect();
		MainManager.main.co_GameRoomIOSocektConnect_RoomCreate_Stop();
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite = false;
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 1;
		SoundController.Sound.TabButtonClick();
		MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().InviteRoomCancel_Emit();
		MainManager.main.mpFriendFind.mpNoticePanel.SetActive(true);
		MainManager.main.mpFriendFind.mpNotice_msg.text = "대전 상대의 접속 환경으로 인하여 방 생성이 취소됐습니다.";
		gameObject.SetActive(false);

	}

	/// <summary>
	/// Rank-battle path: leaves isLobby at 0, does not stop the matching panel and shows no notice.
	/// </summary>
	public void RankBattle_WaitingClose()
	{
		StopCoroutine(Co_RemainTimeSet());
		Co_remain = null;
		MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().Disconnect();
		MainManager.main.co_GameRoomIOSocektConnect_RoomCreate_Stop();
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite = false;
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 0;
		SoundController.Sound.TabButtonClick();
		MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().InviteRoomCancel_Emit();	
		gameObject.SetActive(false);

	}

	/// <summary>
	/// Button path: the same teardown as WaitingClose, including isLobby 1, but without the
	/// cancellation notice.
	/// </summary>
	public void Click_WaitingClose()
	{
		Debug.Log("Waiting Close");
		StopCoroutine(Co_RemainTimeSet());
		Co_remain = null;
		MainManager.main.mpMultiBattleFieldMold.mpCMultiRankBattleListPanel.StopCoroutin_ShowMatchingPanel();
		MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().Disconnect();
		MainManager.main.co_GameRoomIOSocektConnect_RoomCreate_Stop();
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite = false;
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 1;
		SoundController.Sound.TabButtonClick();
		MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().InviteRoomCancel_Emit();
		gameObject.SetActive(false);
	}

}
