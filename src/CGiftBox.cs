/*
 * Gift box panel whose child sprite shows a reward image, loaded either from Resources under
 * Images/Daily or through CGameClient.
 */
using UnityEngine;

public class CGiftBox : CMold {


	public GameObject mpItem;

	public CGiftBox()
	{
	}
	public void SetItem(string tItem)
	{
		mpItem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Images/Daily/"+tItem);
	}
	public void SetItem2(string tItem)
	{
		CGameClient.GetInst().Sprite_(tItem, this, mpItem.GetComponent<SpriteRenderer>());
	}
}
