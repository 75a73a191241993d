/*
 * Confirmation dialog for buying a character: SetCharId stores the id, and the confirm click sends
 * it to CCharacterMold.CharBuy, then closes with the click sound.
 */
using UnityEngine;

public class CCharBuyMold : CMold
{
    public CCharacterMold mpCharacterMold;
    private int mCharId;

    public void OnClickBtn_CharBuy()
    {
        mpCharacterMold.CharBuy(mCharId);
        Close();
    }

    public void SetCharacterMold(CCharacterMold tpCharacterMold)
    {
        mpCharacterMold = tpCharacterMold;
    }

    public void SetCharId(int tCharId)
    {
        mCharId = tCharId;
    }

    public int GetCharId()
    {
        return mCharId;
    }

    public override void Close()
    {
        SoundController.Sound.Click();
        gameObject.SetActive(false);
    }

}
