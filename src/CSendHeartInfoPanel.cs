/*
 * Confirmation popup for sending a heart: PanelSetting shows it with the friend's nickname,
 * confirm hands the send to the linked friend row and hides, and cancel only hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSendHeartInfoPanel : MonoBehaviour
{
    public Text mpNickname;
    public CPFfriendItem mpCPFfriendItem;

    public void PanelSetting(string nickName)
    {
        this.gameObject.SetActive(true);

        mpNickname.text = nickName;
    }

    public void Click_confirm()
    {
        SoundController.Sound.Click();
        mpNickname.text = string.Empty;
        mpCPFfriendItem.OnFriendSendHeartReq();
        this.gameObject.SetActive(false);
    }

    public void Click_cancel()
    {
        SoundController.Sound.Click();
        mpNickname.text = string.Empty;
        this.gameObject.SetActive(false);
    }
}
