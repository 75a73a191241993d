/*
 * Sets up the heart shop page. Create gives the ShopManager and ids 0 to 4 to the first five
 * ShopItem children, so SetShopManager must be called first.
 */
using UnityEngine;

public class CHeartPanel : MonoBehaviour
{
    public ShopManager mpShopManager;
    public ShopItem[] mpShopItemArray;

    public void Create()
    {
        mpShopItemArray = gameObject.GetComponentsInChildren<ShopItem>();

        // Requires at least five ShopItem children. Any children beyond the fifth are left unset.
        for (int i = 0; i < 5; i++)
        {
            mpShopItemArray[i].SetShopManager(mpShopManager); //아이템에 샵메니져 정보
            mpShopItemArray[i].SetItem(i);
        }
    }

    public void Open()
    {
        this.gameObject.SetActive(true);
    }

    public void Close()
    {        
        this.gameObject.SetActive(false);
    }

    public void SetShopManager(ShopManager tpShopManager)
    {
        mpShopManager = tpShopManager;
    }
}
