/*
 * Confirmation popup. PanelSetting shows it with a nickname. Confirm clears the name, calls
 * OnFriendRemoveReq on the assigned friend item and hides the popup. Cancel only clears the name
 * and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CDeleteInfoPanel : MonoBehaviour {

    public Text mpNickname;
    public CPFfriendItem mpCPFfriendItem;


    public void PanelSetting(string nickName)
    {
        gameObject.SetActive(true);
        mpNickname.text = nickName;
    }

    public void Click_confirm()
    {
        SoundController.Sound.Click();

        mpNickname.text = string.Empty;
        mpCPFfriendItem.OnFriendRemoveReq();
        gameObject.SetActive(false);
    }

    public void Click_cancel()
    {
        SoundController.Sound.Click();

        mpNickname.text = string.Empty;
        gameObject.SetActive(false);
    }

}
