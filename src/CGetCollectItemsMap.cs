/*
 * Shows up to four collectible items that can drop on a given map, using the drop info table held
 * by CGamePlayerMgr. Create first makes all four slots visible. For a map found in the table it
 * fills each slot whose collect id is positive and hides the rest. For a map not in the table it
 * hides every slot and shows the noitem object.
 */
using UnityEngine;

public class CGetCollectItemsMap : MonoBehaviour
{
	/// <summary>
	/// Expected to hold at least four slots, because Create indexes 0 to 3 directly.
	/// </summary>
	public CmapGetItem[] mpGetItems;
	public GameObject noitem;

	//맵에서 받을 수 있는 아이템 세팅
	public void Create(int mapIndex)
	{
		noitem.SetActive(false);


		for(int i = 0; i < 4; i++)
		{
			mpGetItems[i].gameObject.SetActive(true);
		}

		if (CGamePlayerMgr.GetInst().mDICCollectDropInfo.ContainsKey(mapIndex)) //아이템을 받을 수 있는 맵이면
		{
			// An id of zero or below means this slot has no item, so the slot is hidden instead of
			// filled.
			if (CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId1 > 0)
			{
					int tItemId1 = CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId1;
					mpGetItems[0].SetItem(tItemId1); // 받을수 수 있는 1번 아이템 세팅
			}
			else
			{
				mpGetItems[0].gameObject.SetActive(false);
			}

			if (CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId2 > 0)
			{
					int tItemId2 = CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId2;
					mpGetItems[1].SetItem(tItemId2);
			}
			else
			{
				mpGetItems[1].gameObject.SetActive(false);
			}

			if (CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId3 > 0)
			{
					int tItemId3 = CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId3;
					mpGetItems[2].SetItem(tItemId3);
			}
			else
			{
				mpGetItems[2].gameObject.SetActive(false);
			}

			if (CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId4 > 0)
			{
					int tItemId4 = CGamePlayerMgr.GetInst().mDICCollectDropInfo[mapIndex].collectId4;
					mpGetItems[3].SetItem(tItemId4);
			}
			else
			{
				mpGetItems[3].gameObject.SetActive(false);
			}


		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				mpGetItems[i].gameObject.SetActive(false);
			}
			noitem.SetActive(true);
		}
	}




}
