/*
 * Runs the confirmation panel for one shop purchase. SetBuyInfo fills it for an item bought
 * through ShopManager (mType 0), and cashBuy fills it for a real-money item (mType 1). Either one
 * must run before a buy click, because the click handlers read mType, mId and mLocation from them.
 * OnClickBtn_ItemBuy sends mType 1 to Unity IAP, and OnClickBtn_OneStoreItemBuy sends it to the
 * OneStore handler. Both handlers close the panel right after dispatching, and the ShopManager and
 * IAP references come from the Set methods.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;

public class CBuyPanel : MonoBehaviour
{
    public ShopManager mpShopManager;
    public CUnityIAP mpUnityIAP = null;
    public IapSample mpOneStoreIap = null;
    public GameObject BuyBackPanel = null;
    public Text BuyInfoMsgText = null;
    public Image mpItem1;
    public Image mpItem2;
    public GameObject mpAmount;
    public GameObject mpPirce;
    public Text mpAmountText;
    public Text mpPriceText;
    /// <summary>
    /// Picks the sprite and amount wording in SetBuyInfo; only 0 and 1 are handled, and any other
    /// value leaves mpItem2 and the amount text as they were.
    /// </summary>
    private int mItemType = 0;
    /// <summary>
    /// A 1-based table id: lookups read index mId - 1, Unity IAP also gets mId - 1, but OneStore
    /// gets mId unchanged.
    /// </summary>
    private int mId;
    private int mLocation;
    /// <summary>
    /// Entries in these two lists are destroyed and the lists replaced by DestroyFont each time the
    /// panel closes.
    /// </summary>
    private List<CamountPanel> tpAmountTempList = new List<CamountPanel>();
    private List<CamountPanel> tpPriceTempList = new List<CamountPanel>();

    /// <summary>
    /// Routes the buy click: 0 goes to ShopManager.BuyDataCheck, 1 to an IAP handler; SetBuyInfo
    /// writes 0 and cashBuy writes 1.
    /// </summary>
    private int mType = 0;

    public void SetShopManager(ShopManager tpShopManager)
    {
        mpShopManager = tpShopManager;
    }

    public void SetUnityIAP(CUnityIAP tpUnityIAP)
    {
        mpUnityIAP = tpUnityIAP;
    }

    public void SetOneStoreIap(IapSample tpOneStoreIap)
    {
        mpOneStoreIap = tpOneStoreIap;
    }
    
    /// <summary>
    /// Shows the panel together with its BuyBackPanel backdrop; both Close variants hide the pair
    /// again.
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        BuyBackPanel.SetActive(true);
    }
    
    /// <summary>
    /// Same as Close_NoSound plus the click sound; the buy handlers end here, so a purchase click
    /// also plays it.
    /// </summary>
    public void Close()
    {
        SoundController.Sound.Click();
        DestroyFont();
        BuyBackPanel.SetActive(false);
        gameObject.SetActive(false);
    }
    
    public void Close_NoSound()
    {
        DestroyFont();
        BuyBackPanel.SetActive(false);
        gameObject.SetActive(false);
    }

    // *주의 : Close안에서 사운드 출력함
    

    public void DestroyFont()
    {
        // Calls Destroy on every entry, then empties and replaces both lists, so a second call
        // finds nothing to destroy.
        for (int i = 0; i < this.tpAmountTempList.Count; i++)
        {
            this.tpAmountTempList[i].Destroy();
        }

        for (int i = 0; i < this.tpPriceTempList.Count; i++)
        {
            this.tpPriceTempList[i].Destroy();
        }

        this.tpAmountTempList.Clear();
        this.tpAmountTempList = new List<CamountPanel>();

        this.tpPriceTempList.Clear();
        this.tpPriceTempList = new List<CamountPanel>();
    }
    
    // gold구매 공용정보세스 2-28
    public void SetBuyInfo(int tItemType, int tId, int tLocation)
    {
        // Resets routing so a panel last filled by cashBuy sends this purchase to ShopManager
        // instead of IAP.
        mType = 0;

        mItemType = tItemType;
        mId = tId;
        mLocation = tLocation;

        List<int> tpNumTempList = new List<int>();
        // tId is 1-based: tId 1 reads list_store[0]; tId 0 would index -1 and throw.
        int tpAmount = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store[tId-1].itemCnt;
        float tpAmountWidthSize = 0;

        List<int> tpNum2TempList = new List<int>();
        int tpPrice = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store[tId - 1].price;
        float tpPriceWidthSize = 0;
        
        // "#,###" groups thousands, e.g. 12000 becomes "12,000"; a value of 0 formats as an empty
        // string.
        mpPriceText.text = tpPrice.ToString("#,###");
        
        switch (mItemType)
        {
            case 0:
            {
                mpItem2.sprite = Resources.Load<Sprite>("Images/Shop/jewel");
                mpAmountText.text = tpAmount.ToString("#,###") + " 코인을";
            }
            break;
            case 1:
            {
                mpItem2.sprite = Resources.Load<Sprite>("Images/Shop/coin");
                mpAmountText.text = tpAmount.ToString("#,###") + " 하트를";
            }
            break;
        }
    }
    
    public void OnClickBtn_ItemBuy()
    {
        // An mType other than 0 or 1 dispatches nothing, but the panel still closes below.
        switch (mType)
        {
            case 0:
                {
                    this.mpShopManager.BuyDataCheck(this.mItemType, this.mId, this.mLocation);
                }
                break;
            case 1:// Unity
                {
                    // Unity IAP takes the zero-based index, e.g. mId 3 is sent as 2.
                    this.mpUnityIAP.BuyConsumable(this.mId - 1, this.mLocation);
                }
                break;
        }

        this.Close();
    }

    // 원스토어 IAP role관리
    public void OnClickBtn_OneStoreItemBuy()
    {
        switch (this.mType)
        {
            case 0:
                {
                    this.mpShopManager.BuyDataCheck(this.mItemType, this.mId, this.mLocation);
                }
                break;
            case 1:
                {
                    // Unlike the Unity path, the OneStore request receives the 1-based mId as
                    // stored.
                    this.mpOneStoreIap.OnStoreBillTokenReq(this.mId, this.mLocation);
                }
                break;
        }

        this.Close();
    }

    /// <summary>
    /// Prepares a real-money purchase: mType 1 makes the next buy click go to IAP, and the item
    /// sprite path is built from the id, e.g. tId 3 loads "Images/Shop/jewel_3".
    /// </summary>
    public void cashBuy ( int tId, int tLocation )
    {
        this.mLocation = tLocation;
        this.mType = 1;

        this.mId = tId;

        List<int> tpNumTempList = new List<int>();
        this.mpItem1.sprite = Resources.Load<Sprite>( "Images/Shop/jewel_" + tId );

        // Reads list_store_bill rather than list_store, again with the 1-based id minus one.
        int count = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill[ tId - 1 ].itemCnt;
        string countStr = count.ToString( "#,###" );

        this.mpAmountText.text = "보석 " + countStr + "개를";

        int price = CGamePlayerMgr.GetInst().mLoginAns.result.tableList.list_store_bill[ tId - 1 ].price;

        string priceStr = price.ToString( "#,###" );

        float tpAmountWidthSize = 0;

        List<int> tpNum2TempList = new List<int>();
        float tpPriceWidthSize = 0;


        // The second image always gets the same fixed sprite for cash prices, whatever the item.
        this.mpItem2.sprite = Resources.Load<Sprite>( "Images/Shop/jewel_font_won" );

        this.mpPriceText.text = priceStr;
    }

}
