/*
 * Sets up a stage's drop display from stageN: stages 60 to 200 resize the panel and show both drop
 * entries. Any other stage reads its collect-drop entry and shows one entry, with "획득 가능" appended
 * to the desc as its text and an icon loaded from "Images/Collection/" plus desc_image.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Text;

public class CSetDropItemMold : MonoBehaviour {

	public GameObject[] mpDropItem;

	private Transform tTransform;


	public int stageN;

	public void Create()
	{
		tTransform = transform;
		
		// Both bounds are inclusive, so stages 60 and 200 take this branch.
		if(stageN >= 60 && stageN <= 200)
		{
			tTransform.GetComponent<RectTransform>().sizeDelta = new Vector2(293.0f,170.0f);
			mpDropItem[1].SetActive(true); mpDropItem[0].SetActive(true);
			
		}
		else
		{
			StringBuilder sbSet = new StringBuilder();
			StringBuilder sbPath = new StringBuilder("Images/Collection/");
			sbPath.Append(CGamePlayerMgr.GetInst().mDICCollectDropInfo[stageN].desc_image);

		
			
			// Entries with a collectSize below 4 use entry 1 and hide entry 0; sizes of 4 and
			// above use entry 0 and hide entry 1.
			if(CGamePlayerMgr.GetInst().mDICCollectDropInfo[stageN].collectSize < 4)
			{
				mpDropItem[1].SetActive(true); mpDropItem[0].SetActive(false);
				sbSet.Append(CGamePlayerMgr.GetInst().mDICCollectDropInfo[stageN].desc);
				sbSet.Append(" 획득 가능");
				// The text is expected on the entry's first child.
				mpDropItem[1].transform.GetChild(0).GetComponent<Text>().text = sbSet.ToString();
				mpDropItem[1].GetComponent<Image>().sprite = Resources.Load<Sprite>(sbPath.ToString());
			}
			else
			{
				mpDropItem[1].SetActive(false); mpDropItem[0].SetActive(true);
				sbSet.Append(CGamePlayerMgr.GetInst().mDICCollectDropInfo[stageN].desc);
				sbSet.Append(" 획득 가능");
				mpDropItem[0].transform.GetChild(0).GetComponent<Text>().text = sbSet.ToString();
				mpDropItem[0].GetComponent<Image>().sprite = Resources.Load<Sprite>(sbPath.ToString());	
			}


		}
	}

	
}
