/*
 * Shows one of four overlays on a room slot from an integer code. Code 0 hides the whole panel,
 * and 1 to 4 show the lock, can-invite, waiting-invite and waiting-enter overlays.
 */
using UnityEngine;

public class RoomUserStatePanel : MonoBehaviour
{
	/// <summary>
	/// The member order matches SetState's codes, from activeUser as 0 to waitingEnter as 4.
	/// </summary>
	private enum SlotState
	{
		activeUser,
		lockUser,
		inviteUser,
		waitingInvite,
		waitingEnter
	}
	public GameObject canInviteState;
	public GameObject waitingInviteState;
	public GameObject waitingEnter;
	public GameObject lockState;

	public void SetState (int state) {
		if (state == 0) {
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		canInviteState.SetActive(false);
		waitingInviteState.SetActive(false);
		waitingEnter.SetActive(false);
		lockState.SetActive(false);
		// Codes other than 0–4 leave the panel active with all four overlays hidden.
		switch (state) {
			case 1:
			lockState.SetActive(true);
			break;
			case 2:
			canInviteState.SetActive(true);
			break;
			case 3:
			waitingInviteState.SetActive(true);
			break;
			case 4:
			waitingEnter.SetActive(true);
			break;
			
		}
	}
}
