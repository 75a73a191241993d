/*
 * Holds two row types for a winners list, one for other players and one for the player's own
 * entry. Their text fields are filled from outside, and each Destroy removes the whole row object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFWinList : CMold
{
    public Text mpPhoneText;
    public Text mpNickText;
    public Text mpEventText;
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
public class CPFWinListMy : CMold
{
    public Text mpTimeText;
    public Text mpEventText;
    public Image mpImg;
    public Text mpSmsStatus;
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Status 0, and any value other than 1 or 2, leaves the label's current text unchanged.
    /// </summary>
    public void SetStatus(int tStatus)
    {
        switch (tStatus)
        {
            case 0:
                break;
            case 1://발송			
                mpSmsStatus.text = "발송";
                break;
            case 2://미발송
                mpSmsStatus.text = "미발송";
                break;
        }
    }
}
