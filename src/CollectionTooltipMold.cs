/*
 * Fills the tooltip with the given sprite, name and description, then shows it. isCollect decides
 * whether the image's Button is interactable and whether the description is yellow (collected) or
 * white. colIndex is not read. OnClick_CloseTooltip hides the tooltip again.
 */
using UnityEngine;
using UnityEngine.UI;
using ManagerSpace;
public class CollectionTooltipMold : MonoBehaviour {
	public Image mpItemImage;
	public Text  mpItemName;
	public Text  mpItemDesc;


	public void SetTooltip(int colIndex,bool isCollect,string name,string desc ,Sprite itemImage )
	{
		if (isCollect == true ) {

			mpItemImage.GetComponent<Button >().interactable = true;
			mpItemImage.sprite = itemImage;
			mpItemName.text = name;
			mpItemDesc.text = desc;

			mpItemDesc.color = Color.yellow;
		}
		else
		{
			mpItemImage.GetComponent<Button >().interactable = false;
			mpItemImage.sprite = itemImage;
			mpItemName.text = name;
			mpItemDesc.text = desc;

			mpItemDesc.color = Color.white;
		}
		
		
		gameObject.SetActive (true);
}

	public void OnClick_CloseTooltip()
	{
		gameObject.SetActive (false);
	}
}
