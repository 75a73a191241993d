/*
 * Shows one shop entry and forwards purchases. SetItem or SetItemCash fills the labels from the
 * login reply's store tables and stores the entry id, and the buy buttons pass that id to the
 * ShopManager's buy panel, so SetShopManager must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


[System.Serializable]
public class ShopItem : MonoBehaviour
{
	
	public int mId ;
	public int itemType;
	public Text itemCount ;
	public Text itemPrice ;
	public GameObject mpPricePanel ;
	public GameObject mpAmountPanel;
	public Image mpPriceImg ;
	private ShopManager mpShopManager ;
	
	/// <summary>
	/// Passes itemType, the stored id and the caller's location to the buy panel, then opens it.
	/// </summary>
	public void OnClickBtn_Buy(int tLocation)
	{
		SoundController.Sound.Click() ;
		mpShopManager.mpBuyPanel.SetBuyInfo(itemType,mId,tLocation);
		mpShopManager.mpBuyPanel.Open();

	}

	public void OnClickbtn_CashBuy(int tLocation)
	{
		SoundController.Sound.Click() ;

		mpShopManager.mpBuyPanel.cashBuy (mId,tLocation) ;

		mpShopManager.mpBuyPanel.Open();
	}
	
	public void SetItem(int tId)
	{
		List<int> numberlist = new List<int>();
		List<int> numberlist2 = new List<int>();
		 
		float posX = 0;
		float posY = 0;
		int amount = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store[tId].price;
		int ax = 0;
		mId = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store [tId].id ;
		
		// Collects the price's decimal digits, lowest first, so 1250 gives 0, 5, 2, 1; a zero
		// price adds none.
		while (amount != 0)	{
			numberlist.Add(amount % 10);
			amount /= 10;
		}
		
		if(itemType == 1)
		{
			itemCount.text = " x " + CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store [tId].itemCnt.ToString("#,###");
		}
		else
		{
			itemCount.text = " x " + CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store [tId].itemCnt.ToString("#,###");
		}
		// The "#,###" format groups thousands, so 1250 shows as 1,250, while 0 shows as an empty
		// string.
		itemPrice.text = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store [tId].price.ToString ("#,###") ;
	}
	
	public void SetShopManager(ShopManager tpShopManager)
	{
		mpShopManager = tpShopManager ;
	}

	public void SetItemCash(int tId)
	{
		List<int> numberlist = new List<int>();
		List<int> numberlist2 = new List<int>();
		
		float posX = 0;
		float posY = 0;
		// Reads list_store_bill rather than list_store and swaps the price icon for a sprite
		// loaded from Resources.
		mId = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill [tId].id ;
		
		itemCount.text = " x " + CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill [tId].itemCnt.ToString("#,###");
		mpPriceImg.sprite = Resources.Load<Sprite>("Images/Shop/jewel_font_won");
		itemPrice.text = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill [tId].price.ToString ("#,###") ;
	}
}
