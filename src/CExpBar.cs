/*
 * Shows experience progress as a filled image, a percentage and an exp/needed pair, with a capped
 * display once the level equals the login answer's level limit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CExpBar : CMold
{
    private float mExpPer;    
    public GameObject mpExp;
    public Text mpExpText;
    public Text mpLvText;
    public Text mpExpPer;

    public void SetExpBar(int tExp, int tFullExp, int tLv)
    {  
        if (CGamePlayerMgr.GetInst().mLoginAns.result.limitLevel == tLv)
        {
            // Image clamps fillAmount to the range 0 to 1, so this shows a full bar.
            mpExp.GetComponent<Image>().fillAmount = 100;
            mpExpPer.text = "100 %";
            mpExpText.text = "( " + 0 + " / " + 0 + " )";
            mpLvText.text = tLv.ToString();
        }
        else
        {
            mExpPer = (float)tExp / (float)tFullExp;
            mpExp.GetComponent<Image>().fillAmount = mExpPer;
            // Example: 30 of 120 gives 0.25, shown as "25 %". The format "#0.##" keeps up to two
            // decimals.
            mpExpPer.text = (mExpPer * 100).ToString("#0.##") + " %";
            mpExpText.text = "( " + tExp + " / " + tFullExp + " )";
            mpLvText.text = tLv.ToString();
        }
    }
}
