/*
 * Finds every ShopItem below this object in Create, hands each the ShopManager and its child order
 * index through SetItemCash; SetShopManager must run before Create or the items receive the old or
 * null manager.
 */
using UnityEngine;

public class CCashPanel : MonoBehaviour {
    public ShopManager mpShopManager;
    public ShopItem[] mpShopItemArray;
    
    public void Create()
    {
        mpShopItemArray = gameObject.GetComponentsInChildren<ShopItem>();

        for (int i = 0; i < mpShopItemArray.Length; i++)
        {
            mpShopItemArray[i].SetShopManager(mpShopManager);
            mpShopItemArray[i].SetItemCash(i);
        }
    }
    
    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetShopManager(ShopManager tpShopManager)
    {
        mpShopManager = tpShopManager;
    }
}
