/*
 * Collects room creation choices and sends them through the chat socket. On Start it reads the
 * reward table from the login answer, labels one bet button per table row, and enables each button
 * only when the player's coin or cash balance covers that row's count. The toggle handlers store
 * room type, mission and bet selection as strings. CreateRoom logs those strings and emits them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CMultiBattleRoomCreatePanel : MonoBehaviour {
    enum BATTLE_MODE
    {
        vs1,
        vs2,
        vs3,
        competition
    }

    enum MISSION_TYPE
    {
        escape,
        obstacle,
        golden_egg,
        block
    } 

    /// <summary>
    /// Cast to int, these values serve as indices 0, 1 and 2 into netWorkReward, the rows compared
    /// against coins.
    /// </summary>
    enum GIFT_TYPE
    {
        gt_coin,
        gt_cashPointFree,
        gt_none,
    }

    public string roomType = string.Empty;
    public string missionType = string.Empty;
    public string betingItemType = string.Empty;
    public string betingItemName = string.Empty;
    public string betingItemAmount = string.Empty;

    /// <summary>
    /// Rows 0 to 2 are checked against the coin balance and rows 3 and 4 against cash.
    /// </summary>
    private LoginResult.TableList.LIstItemNetworkReward[] netWorkReward;

    public CBetingItem[] mpBetItems;

    void Start () {
        SetItemListReq();
    }

    public void Toggle_RoomType ( string room )
    {
        roomType = room;
    }

    public void Toggle_MissionType( string mission )
    {
        missionType = mission;
    }

    /// <summary>
    /// itemNum indexes mpBetItems directly and must be in range; it copies the values given to that
    /// button by BetingItemSet.
    /// </summary>
    public void Toggle_BetingItem( int itemNum )
    {
        betingItemName = mpBetItems[ itemNum ].info_itemName;
        betingItemType = mpBetItems[ itemNum ].info_itemType;
        betingItemAmount = mpBetItems[ itemNum ].info_itemAmount;
    }

    private void SetBetingItems ()
    {
        int tCoin = CGamePlayerMgr.GetInst().mLoginAns.result.info.coin;
        int tCash = CGamePlayerMgr.GetInst().mLoginAns.result.info.cashPoint;

        // If rows 0 and 3 both exceed the balances, buttons 0 to 4 are disabled and only button 5
        // stays usable.
        if (netWorkReward[(int)GIFT_TYPE.gt_coin].cnt > tCoin && netWorkReward[3].cnt > tCash)
        {
            mpBetItems[0].SetInteractable(false);
            mpBetItems[1].SetInteractable(false);
            mpBetItems[2].SetInteractable(false);
            mpBetItems[3].SetInteractable(false);
            mpBetItems[4].SetInteractable(false);
            mpBetItems[5].SetInteractable(true);
        }
        else
        {
            // Coin rows are tested from 2 down to 0 with <=, for example costs 100, 500 and 1000
            // with 600 coins: row 2 fails, row 1 passes, enabling buttons 0 and 1.
            if (netWorkReward[(int)GIFT_TYPE.gt_none].cnt <= tCoin)
            {
                mpBetItems[0].SetInteractable( true );
                mpBetItems[1].SetInteractable( true );
                mpBetItems[2].SetInteractable( true );
            }
            else if (netWorkReward[(int)GIFT_TYPE.gt_cashPointFree].cnt <= tCoin)
            {
                mpBetItems[0].SetInteractable( true );
                mpBetItems[1].SetInteractable( true );
                mpBetItems[2].SetInteractable( false );
            }
            else if (netWorkReward[(int)GIFT_TYPE.gt_coin].cnt <= tCoin)
            {
                mpBetItems[0].SetInteractable( true );
                mpBetItems[1].SetInteractable( false );
                mpBetItems[2].SetInteractable( false );
            }
            else
            {
                mpBetItems[0].SetInteractable( false );
                mpBetItems[1].SetInteractable( false );
                mpBetItems[2].SetInteractable( false );
            }

            // Cash rows follow the same top-down test, row 4 first and then row 3.
            if (netWorkReward[4].cnt <= tCash)
            {
                mpBetItems[3].SetInteractable( true );
                mpBetItems[4].SetInteractable( true );
            }
            else if (netWorkReward[3].cnt <= tCash)
            {
                mpBetItems[3].SetInteractable( true );
                mpBetItems[4].SetInteractable( false );
            }
            else
            {
                mpBetItems[3].SetInteractable( false );
                mpBetItems[4].SetInteractable( false );
            }

            // Button 5 is enabled in every path.
            mpBetItems[5].SetInteractable(true);
        }
    }

    private void SetItemListReq()
    {
        // mpBetItems must have at least as many elements as this table, since each row is written
        // to the button with the same index.
        netWorkReward = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_item_network_reward;

        for (int i = 0; i < netWorkReward.Length; i++)
        {
            mpBetItems[i].BetingItemSet(netWorkReward[i].type, netWorkReward[i].name, netWorkReward[i].cnt);
        }

        SetBetingItems();
    }
	
    public void CreateRoom()
    {
        Debug.Log(roomType);
        Debug.Log(missionType);
        Debug.Log(betingItemType);
        Debug.Log(betingItemName);
        Debug.Log(betingItemAmount);

        // The bet name is only logged; room type, mission, bet type and amount are what the socket
        // receives.
        NodeChatSocketEmitter.stNodeSocketEmitterObj.CreateRoom_Emit(roomType, missionType, betingItemType, betingItemAmount);
    }
}
