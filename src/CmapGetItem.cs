/*
 * Fills a map item slot from a collection key: the sprite comes from Resources at
 * Images/Collection/charCollect/ plus the key (for example key 12 loads .../charCollect/12), the
 * name comes from mDICCollects, and the check mark shows only if mDICPlayerCollects contains the
 * key.
 */
using UnityEngine;
using UnityEngine.UI;

public class CmapGetItem : MonoBehaviour {


	public Text mpItemName;
	public Image mpItemImage;
	public GameObject mpItemCheck;

	public void SetItem(int itemKey)
	{
		int tInt = itemKey;
		
		System.Text.StringBuilder AlertFolder = new System.Text.StringBuilder();
                
		AlertFolder.Append("Images/Collection/charCollect/");
        	AlertFolder.Append(tInt);

		mpItemImage.sprite = Resources.Load<Sprite>(AlertFolder.ToString());
		mpItemName.text = CGamePlayerMgr.GetInst().mDICCollects[tInt].name;

		if(CGamePlayerMgr.GetInst().mDICPlayerCollects.ContainsKey(itemKey))
			mpItemCheck.SetActive(true);
		else
			mpItemCheck.SetActive(false);
	}



}
