/*
 * Shows one battle room in the room list from a server room entry: host name, team size label,
 * mission and gift images, gift count and a state text. A room not in the "ready" state gets its
 * button disabled. Clicking the row asks the battle room mold to enter a room.
 */
#pragma warning disable 0649
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PFBattleRoomItem : MonoBehaviour
{
    public CMultiBattleFieldMold mpMultiBattleFieldMold;

    public Text mpHostName;
    public Text mpRoomType;
    public Image mpMissionType;
    public Image mpBetingItemType;
    public Text mpBetingItemName;
    public Text mpRoomState;

    public string roomNum = "0";

    private static Dictionary<string, Sprite> atlasCardFront = new Dictionary<string, Sprite>();

    enum BATTLE_MODE
    {
        vs1,
        vs2,
        vs3,
        competition
    }

    public void SetRoomItem(BattleRoomListAns.Room roomItem)
    {
        // Stored as a string exactly as the server sends it.
        roomNum = roomItem.roomNo;

        mpHostName.text = roomItem.hostNickName;
        mpRoomType.text = GetTotalPlayerFromBattleMode(roomItem.battleMode);

        var tImgStr = new System.Text.StringBuilder("Images/Battle/battle_");
        tImgStr.Append(roomItem.missionType);
        mpMissionType.sprite = Resources.Load<Sprite>(tImgStr.ToString());

         tImgStr = new System.Text.StringBuilder("Images/Roulette/MGift/");
        tImgStr.Append(roomItem.giftType);
        mpBetingItemType.sprite = Resources.Load<Sprite>(tImgStr.ToString());
        // SetNativeSize resizes the image to each gift sprite's own size.
        mpBetingItemType.SetNativeSize();


        // "gt_none" means no bet, so the count is replaced by a fixed label.
        if (roomItem.giftType.Equals("gt_none"))
            mpBetingItemName.text = "없음";
        else
            mpBetingItemName.text = roomItem.giftCnt + "개";



        // Any state other than "ready" is treated as in play; this method never sets interactable
        // back to true.
        if (roomItem.state.Equals("ready"))
        {
            // 대기중 임시
            tImgStr = new System.Text.StringBuilder();
            tImgStr.Append("대기중\n");
            tImgStr.Append(roomItem.curPlayerCnt);
            tImgStr.Append("/");
            tImgStr.Append(roomItem.totPlayerCnt);
            mpRoomState.text = tImgStr.ToString();
        }
        else
        {
            // 대전중 임시
            gameObject.GetComponent<Button>().interactable = false;

            tImgStr = new System.Text.StringBuilder();
            tImgStr.Append("게임중");
            mpRoomState.text = tImgStr.ToString();
        }



        
    }

    public void OnClick_EnterRoom()
    {
        mpMultiBattleFieldMold.battleRoomMold.BattleRoomEnter(false);
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Compares against enum names, so "vs1", "vs2" and "vs3" map to team labels; any other string,
    /// including "competition", gets the competition label.
    /// </summary>
    private string GetTotalPlayerFromBattleMode(string battleMode)
    {
        if (battleMode.Equals(BATTLE_MODE.vs1.ToString()))
            return "[1vs1]";
        else if (battleMode.Equals(BATTLE_MODE.vs2.ToString()))
            return "[2vs2]";
        else if (battleMode.Equals(BATTLE_MODE.vs3.ToString()))
            return "[3vs3]";
        else
            return "[경쟁전]";
    }
}
