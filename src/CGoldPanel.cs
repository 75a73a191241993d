/*
 * Sets up the gold shop page. Create gathers every ShopItem under this object, gives each the
 * ShopManager set through SetShopManager, and numbers the items upward from 5.
 */
using UnityEngine;

public class CGoldPanel : MonoBehaviour
{
    public ShopManager mpShopManager;
    public ShopItem[] mpShopItemArray;

    public void Create()
    {
        mpShopItemArray = gameObject.GetComponentsInChildren<ShopItem>();

        for (int i = 0; i < mpShopItemArray.Length; i++)
        {
            mpShopItemArray[i].SetShopManager(mpShopManager); //아이템에 샵메니져 정보
            // Ids start at 5, so the third child gets id 7. This continues after the heart panel's
            // ids 0 to 4.
            mpShopItemArray[i].SetItem(i + 5);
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
