/*
 * Shows a notice text, records its message type, and hides itself with a click sound when closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBattleNoticeMold : MonoBehaviour
{
    //==================================================================== 
    // VIEW
    public Text mpNotiText;
    //==================================================================== 
    private int pMsgType;

    //-------Common----------//
    public void SetNoticeMsg(string msg, int msgType)
    {
        mpNotiText.text = msg;
        pMsgType = msgType;
    }

    public void OnClick_CloseNotice()
    {
        SoundController.Sound.TabButtonClick();
        this.gameObject.SetActive(false);
    }
}
