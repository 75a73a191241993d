/*
 * Shows an incoming rank-battle invitation with a 30-second countdown. Start registers the
 * instance in a static field, marks the chat emitter as waiting and not in the lobby, and starts
 * the countdown. Accepting sends a room join on the game-room socket, while rejecting or reaching
 * zero sends a reject on the chat socket. Each path then hides the popup, which also halts the
 * countdown because Unity stops coroutines on inactive objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CRankBattleInvite : MonoBehaviour
{
	public Text otherNick;
	public Text remainTime;

	public static CRankBattleInvite cRankBattleInvited;

	private IEnumerator Co_remainTime;
	private int time;

	public void SetRemainTime()
	{
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isWaitingForInvite = true;

		Co_remainTime = Co_remainTimeSet ();
		StartCoroutine (Co_remainTime);
	}

	IEnumerator Co_remainTimeSet()
	{
		NodeChatSocketEmitter.stNodeSocketEmitterObj.isLobby = 0;

		int time = 30;
		remainTime.text = "30 초";
		
		while (true)
		{
			yield return new WaitForSeconds (1);
			time--;
			// Reaching zero rejects the invitation and hides the popup, which ends this loop.
			if (time <= 0)
			{
				Invoke_Reject();
			}
			remainTime.text = time.ToString () + " 초";
		}
	}
		
	void Start ()
	{
		cRankBattleInvited = GetComponent<CRankBattleInvite> ();
		SetRemainTime ();
	}
	public void Create(string nick)
	{
		otherNick.text = "'"+nick+"' 님이";
	}

	public void OnClick_AcceptInvite()
	{
		// The activeInHierarchy guard keeps a hidden popup from sending a second reply.
		if (this.gameObject.activeInHierarchy) {
			StopCoroutine (Co_remainTimeSet ());
			Co_remainTime = null;

			SoundController.Sound.TabButtonClick();
			MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().RoomJoin_Emit();
			this.gameObject.SetActive (false);
		}
	}
	public void OnClick_RejectInvite()
	{
		if (this.gameObject.activeInHierarchy) {
						
			StopCoroutine (Co_remainTimeSet ());
			Co_remainTime = null;

			SoundController.Sound.TabButtonClick();
			MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().RejectRoom_Emit();
			this.gameObject.SetActive (false);
		}
	}

	private void Invoke_Reject()
	{
		if (this.gameObject.activeInHierarchy) {           
			StopCoroutine (Co_remainTimeSet ());
			Co_remainTime = null;

			SoundController.Sound.TabButtonClick();
			MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().RejectRoom_Emit();
			this.gameObject.SetActive (false);
		}
	}
}
