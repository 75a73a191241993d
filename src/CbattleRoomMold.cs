/*
 * Battle-room view: entering records whether the player is host, shows this object and opens the
 * linked room panel; closing hides both.
 */
using UnityEngine;
using UnityEngine.UI;

public class CbattleRoomMold : MonoBehaviour {

	public CMultiBattleRoomPanel mpRoomPanel;

	public Image battleType;
	public Image battleMission;
	public Image betingItemImage;
	public Text betingText;

	public GameObject contentListComp;
	public GameObject contentListTeam;

	public Sprite[] userSlotFrameSprites;
	/// <summary>
	/// Set by BattleRoomEnter and never reset by OnClick_Close.
	/// </summary>
	public bool isHost = false;

	public void BattleRoomEnter(bool host)
	{
		isHost = host;
		gameObject.SetActive(true);
		mpRoomPanel.Open();
	}

	public void OnClick_Close()
	{
		gameObject.SetActive(false);
		mpRoomPanel.Close();
	}
}
