/*
 * Fills a battle invitation popup with the inviter's nickname and the wagered item, then sends the
 * accept or reject reply through MainManager's chat and game-room socket components. Create splits
 * the item string into type, amount and name, and BetingItemSet maps the type to a sprite under
 * Resources. Accepting sets the chat emitter's isLobby to 0 and emits a room join, while rejecting
 * sets it to 1 and emits a rejection; both then hide the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class CBattleInvitedMold : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the most recently awakened instance is the one this static field
    /// points to.
    /// </summary>
    public static CBattleInvitedMold cBattleInvited;
    public Text otherNick;
    public Image item_image;
    public Text item_name;
    string[] spItem;

    private void Awake()
    {
        cBattleInvited = this.gameObject.GetComponent<CBattleInvitedMold>();
    }

    public void Create(string nick, string item, string missionType)
    {
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;
        otherNick.text = "'" + nick + "' 님의";
        // The item string must have at least three comma-separated parts or indexing spItem
        // throws; for example, "gt_coin,5,Coin" gives type gt_coin, amount 5 and name Coin.
        spItem = item.Split(',');
        BetingItemSet(spItem[0], spItem[1], spItem[2]);
    }

    public void BetingItemSet(string type, string amount, string name)
    {
        Debug.Log(type);
        Debug.Log(name);
        Debug.Log(amount);

        StringBuilder strsp = new StringBuilder();
        StringBuilder strb = new StringBuilder();

		strsp.Append("Images/Roulette/Gift/");

		// The label is the name followed directly by the amount and the 개 counter, so the example
		// above reads Coin5개.
		strb.Append(name);
        strb.Append(amount);
        strb.Append("개");

        // Only gt_cashPointFree and gt_coin show the item label. Any other type loads the gt_x
        // sprite and shows 없음 instead.
        if (type.Equals("gt_cashPointFree"))
		{
            strsp.Append("gt_cashPointFree");
            item_image.sprite = Resources.Load<Sprite>(strsp.ToString());
            item_name.text = strb.ToString();
        }
		else  if (type.Equals("gt_coin"))
		{
            strsp.Append("gt_coin");
            item_image.sprite = Resources.Load<Sprite>(strsp.ToString());
            item_name.text = strb.ToString();
        }
		else
		{
            strsp.Append("gt_x");
            item_image.sprite = Resources.Load<Sprite>(strsp.ToString());
            item_name.text = "없음";
        }

		strsp = null;
		strb = null;
	}

    public void OnClick_AcceptInvite()
    {
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 0;
        SoundController.Sound.TabButtonClick();
        MainManager.main.mpSocektIO_nodegameroom.GetComponent<NodeGameRoomSocketEmitter>().RoomJoin_Emit();

        this.gameObject.SetActive(false);
    }
    public void OnClick_RejectInvite()
    {
        SoundController.Sound.TabButtonClick();
        // isLobby goes back to 1 before the rejection is emitted, the reverse of what Create and
        // accepting set.
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().isLobby = 1;
        MainManager.main.mpSocektIO_nodechat.GetComponent<NodeChatSocketEmitter>().RejectRoom_Emit();
        this.gameObject.SetActive(false);
    }
}
