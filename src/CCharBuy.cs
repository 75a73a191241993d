/*
 * Shows a character's price tag only while the player does not own it, and opens the purchase
 * confirmation for that id. SetPrice stores the id and reads the price from mDICCharInfo, and the
 * buy click passes the id on to CCharBuyMold.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCharBuy : MonoBehaviour {
    public Text mpPriceText;
    public CCharacterPanel mpCharacterPanel;
    private int mId;

    public void Create()
    {
        // Takes the first Text found on this object or its children, so the price label must be
        // the first one.
        mpPriceText = gameObject.GetComponentInChildren<Text>();
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetPrice(int tId)
    {
        mId = tId;

        // Owned characters hide the tag; an unowned id missing from mDICCharInfo would throw on
        // the lookup below.
        if (CGamePlayerMgr.GetInst().mDICPlayerChars.ContainsKey(tId))
        {
            Close();
        }
        else
        {   
            Open();
            mpPriceText.text = CGamePlayerMgr.GetInst().mDICCharInfo[tId].price.ToString();
        }
    }
    
    public void OnClickBtn_Buy()
    {
        SoundController.Sound.Click();
        mpCharacterPanel.mpCharacterMold.mpCharBuyMold.SetCharId(mId);
        mpCharacterPanel.mpCharacterMold.mpCharBuyMold.Open();
    }

    public void SetCharacterPanel(CCharacterPanel tpCharacterPanel)
    {
        mpCharacterPanel = tpCharacterPanel;
    }
}
