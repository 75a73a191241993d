/*
 * Shows the purchase failure popup: SetType records why the purchase failed, SetErrorMag picks the
 * message for that type, and the change-shop button opens the matching shop tab before closing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBuyFailedPanel : MonoBehaviour
{
    public ShopManager mpShopManager;
    public GameObject FailedBackPanel;

    public Text mpErrorMsgText;

    int mType;
    //0 구매실패
    //1 코인부족
    //2 보석부족
    public void SetErrorMag()
    {
        // Types 1 and 2 set a shortage message; type 0 or any other value leaves the text as it
        // was.
        switch (mType)
        {
            case 1:
                mpErrorMsgText.text = "코인이 부족합니다.\n코인 상점으로 이동합니다.";
                break;

            case 2:
                mpErrorMsgText.text = "보석이 부족합니다.\n보석 상점으로 이동합니다.";
                break;
        }
       
    }

    public void SetType(int tType)
    {
        mType = tType;
    }

    /// <summary>
    /// Shows the backdrop first, then the popup; Close hides them in the reverse order.
    /// </summary>
    public void Open()
    {
        FailedBackPanel.SetActive(true);
        gameObject.SetActive(true);
    }
    public void Close()
    {
        SoundController.Sound.Click();
        gameObject.SetActive(false);
        FailedBackPanel.SetActive(false);
    }

    public void Close_NoSound()
    {
        gameObject.SetActive(false);
        FailedBackPanel.SetActive(false);
    }

    public void OnClickBtn_ChangeShop()
    {
        // Type 1 selects shop tab and panel 1, and type 2 selects index 2; other types only close
        // the popup, with the click sound.
        switch (mType)
        {
            case 1:
                mpShopManager.tabs[1].isOn = true;
                mpShopManager.panels[1].SetActive(true);
                break;
            case 2:
                mpShopManager.tabs[2].isOn = true;
                mpShopManager.panels[2].SetActive(true);
                break;
        }
        Close();
    }

    public void SetShopManager(ShopManager tpShopManager)
    {
        mpShopManager = tpShopManager;
    }
}
