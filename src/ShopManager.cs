/*
 * Runs the shop panels and the store purchase round trip. Awake keeps the object across scene
 * loads, publishes it as shopmanager, links its child panels back to it and closes them. A
 * purchase goes from BuyDataCheck to OnStoreBuyReq, which posts a store.buy request, and then to
 * OnStoreBuyAns, which writes the reply into the login data held by CGamePlayerMgr and refreshes
 * the money display. mLocation 0 means the main screen; other values go through the parent
 * CShopMold.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{

	public static ShopManager shopmanager;
	public Toggle[] tabs;
	public GameObject[] panels;
	public CHeartPanel mpHeartPanel;
	public CGoldPanel mpGoldPanel;
	public CCashPanel mpCashPanel;
	public CBuyFailedPanel BuyFailedPanel ;
	public CBuyPanel mpBuyPanel ;
	public int mLocation;
	public Sprite[] mpHeartImgFont ;
	public Sprite[] mpGoldImgFont ;
	public Sprite[] mpCashImgFont ;
	public Sprite[] mpQuantityfont ;

	public GameObject thisGameObject ;

	private void Awake()
	{
		thisGameObject = gameObject ;
		DontDestroyOnLoad (thisGameObject) ;
		shopmanager = this;
		// Panels are looked up under this object, so a missing one leaves its field null and the
		// SetShopManager call below throws.
		mpHeartPanel = thisGameObject.GetComponentInChildren<CHeartPanel>();
		mpGoldPanel = thisGameObject.GetComponentInChildren<CGoldPanel>();
		mpCashPanel = thisGameObject.GetComponentInChildren<CCashPanel>();
		BuyFailedPanel = thisGameObject.GetComponentInChildren<CBuyFailedPanel>();
		mpBuyPanel = thisGameObject.GetComponentInChildren<CBuyPanel>();
		mpHeartPanel.SetShopManager (this) ;
		mpGoldPanel.SetShopManager (this) ;
		mpCashPanel.SetShopManager (this) ;
		BuyFailedPanel.SetShopManager (this) ;
		mpBuyPanel.SetShopManager (this) ;
		mpHeartPanel.Create ();
		mpGoldPanel.Create ();
		mpCashPanel.Create (); 
		mpHeartPanel.Close();
		mpGoldPanel.Close();
		mpCashPanel.Close();
		BuyFailedPanel.Close_NoSound();
		mpBuyPanel.Close_NoSound();

	}

	public void Close(int tLocation)
	{
	
		if(tLocation == 0)
		{
			MainManager.main.OptionClose();
			MainManager.main.ShopClose();


		}
		else
		{
			thisGameObject.GetComponentInParent<CShopMold>().OnClickBtn_ShopClose ();
		}
	}

	/// <summary>
	/// i indexes both tabs and panels, so the two arrays must line up.
	/// </summary>
	public void open(int i)
	{
		tabs[i].isOn = true;
		panels[i].SetActive(true) ;
	}

	public void BuyDataCheck(int tType, int tId, int tLocation)
	{
		// Kept for OnStoreBuyAns, which picks the money display from it.
		mLocation = tLocation;

		int hp = CGamePlayerMgr.GetInst ().mLoginAns.result.info.hp ;
		int coin = CGamePlayerMgr.GetInst ().mLoginAns.result.info.coin;
		int cashPoint = CGamePlayerMgr.GetInst ().mLoginAns.result.info.cashPoint;

		OnStoreBuyReq(tId);

	}

	public void OnStoreBuyReq(int tId)
	{
		// The endpoint comes from the zone reply and auth from the login data, so both must be
		// loaded before a purchase.
		string url = CGamePlayerMgr.GetInst().mZoneAns.result.apiUrl;
		// Http 요청
		Dictionary<string, string> headers = null;
		headers = new Dictionary<string, string>();
		
		StoreBuyReq req = new StoreBuyReq();
		req.method = "store.buy";
		req.auth = CGamePlayerMgr.GetInst ().mLoginAns.auth;
		req.zone = CGamePlayerMgr.GetInst().mZoneAns.result.zone;
		req.pid = CGamePlayerMgr.GetInst().mLoginAns.result.info.id;
		req.id = tId;
		
		string param = "";
		param = JsonUtility.ToJson(req);
		headers.Add("data", param);
		if(Application.version == "9.02")
		{
			headers.Add("version", Application.version);
		}
		
		CGameClient.GetInst().post(url, headers, this, new CGameClient.DataHandler(OnStoreBuyAns));

	}


	public void OnStoreBuyAns(string tJsonString)
	{
		
		StoreBuyAns tAns = JsonUtility.FromJson<StoreBuyAns>(tJsonString);
		if(tAns.status == "ok")
		{
			// The next request sends this value, so it must be updated from every successful
			// reply.
			CGamePlayerMgr.GetInst().mLoginAns.auth = tAns.auth;	// 통신에 꼭 필요함					
			// A balance is overwritten only when its flag is 1; the other currencies keep their
			// local values.
			if(tAns.result.isCashPoint == 1)
			{
				CGamePlayerMgr.GetInst ().mLoginAns.result.info.cashPoint =  tAns.result.info.cashPoint ;
			}
			if(tAns.result.isCoin == 1)
			{
				CGamePlayerMgr.GetInst ().mLoginAns.result.info.coin =  tAns.result.info.coin;
			}
			if(tAns.result.isHp == 1)
			{
				CGamePlayerMgr.GetInst ().mLoginAns.result.info.hp = tAns.result.info.hp ;
				CGamePlayerMgr.GetInst ().mLoginAns.result.info.hpRefillTimeLeft = tAns.result.info.hpRefillTimeLeft;
			}

			if(mLocation == 0)
			{
				MainManager.main.setMoney ();
			}
			else
			{
				thisGameObject.GetComponentInParent<CShopMold>().setMoney ();
			}
			mpBuyPanel.Close ();
			// The label is read at list_store[id - 1], which relies on store ids starting at 1 in
			// list order, so id 3 reads entry 2.
			SA.Analytics.Google.Manager.Client.SendEventHit(
				"Shop"
				, "Buy"
				, CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store [tAns.result.id-1].buyType
				,1
				,false
			);
		}
		else
		{
			// Coin and cash-point shortages open the failure panel as type 1 or 2; any other
			// reason spawns an error prefab given the raw reason and result.
			if(tAns.reason == "lack_coin")
			{
				BuyFailedPanel.SetType (1);
				BuyFailedPanel.SetErrorMag ();
				BuyFailedPanel.Open ();
			}
			else if(tAns.reason == "lack_cashPoint")
			{
				BuyFailedPanel.SetType (2);
				BuyFailedPanel.SetErrorMag ();
				BuyFailedPanel.Open ();
			}
			else 
			{
				CErrorMsgMold em = Instantiate (CGamePFDataMgr.GetInst().PFErrorMsgMold) as CErrorMsgMold ;
				em.SetErrorMsgStoreBuy(tAns.reason, tAns.result);
			}
			mpBuyPanel.Close ();
		}
	}


	public void ShopTabClick(){
		SoundController.Sound.TabButtonClick ();
	}

}
