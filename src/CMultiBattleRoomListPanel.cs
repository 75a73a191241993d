/*
 * Shows battle rooms as prefab rows under a scroll content object. SetRoomList asks the chat
 * socket for rooms. SetCreateRoomList destroys all existing rows, copies the given rooms into a
 * list and instantiates one PFBattleRoomItem per room.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CMultiBattleRoomListPanel : MonoBehaviour
{
    [HideInInspector]
    public CMultiBattleFieldMold mpCMultiBattleFieldMold;
    public GameObject mpContent;
    public List<BattleRoomListAns.Room> mpPFBattleRoomItemList;

    public void SetCreateRoomList(BattleRoomListAns roomList)
    {
        int tUserLen = roomList.rooms.Length;
        int tChildCount = mpContent.transform.childCount;
        int i;

        if( tChildCount > 0 )
        {
            // Destroy only takes effect at the end of the frame, so indexing children over the
            // count read beforehand stays valid.
            for (i = 0; i < tChildCount; i++)
            {
                Destroy(mpContent.transform.GetChild(i).gameObject);
            }
        }

        int tLen = roomList.rooms.Length;
        // With zero rooms the old rows are still destroyed, but the list and content height keep
        // their previous values.
        if (tLen > 0)
        {
            // The existing list must be non-null here because Clear is called before it is
            // replaced.
            mpPFBattleRoomItemList.Clear();
            mpPFBattleRoomItemList = new List<BattleRoomListAns.Room>();

            for ( i = 0; i < tLen; i++ )
            {
                mpPFBattleRoomItemList.Add(roomList.rooms[i]);
            }

            // Each row takes 134 units, so 5 rooms make the content 568 by 670.
            mpContent.GetComponent<RectTransform>().sizeDelta = new Vector2(568.0f, (134.0f * tUserLen));

            if (mpPFBattleRoomItemList.Count > 0)
            {
                for (int j = 0; j < tLen; j++)
                {
                    PFBattleRoomItem tmpPFRoomItem = Instantiate(Resources.Load<PFBattleRoomItem>("Prefabs/PFBattleRoomItem"));
                    Transform tmpParent = tmpPFRoomItem.transform;
                    tmpParent.SetParent(mpContent.transform);
                    tmpParent.localPosition = new Vector3(tmpPFRoomItem.transform.localPosition.x, tmpPFRoomItem.transform.localPosition.y, 0.0f);
                    tmpPFRoomItem.mpMultiBattleFieldMold = mpCMultiBattleFieldMold;
                    tmpPFRoomItem.SetRoomItem(mpPFBattleRoomItemList[j]);
                }
                mpContent.transform.localPosition = Vector3.zero;
            }
        }
    }

    public void SetRoomList ()
    {
        NodeChatSocketEmitter.stNodeSocketEmitterObj.GetBattleRoomList_Emit();
    }
}
