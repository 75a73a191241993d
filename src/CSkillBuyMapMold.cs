/*
 * Holds the skill purchase panel, gives it a back-reference in Create, and keeps the popup mold
 * that the panel uses after a purchase.
 */
using UnityEngine;

public class CSkillBuyMapMold : CMold
{
    public CSkillBuyMapPanel mpSkillBuyMapPanel;
    public CMapInfoPopUpMold mpMapInfoPopUpMold;

    public void Create()
    {
        mpSkillBuyMapPanel.SetSkillBuyMapMold(this);
    }

    public void SetMapInfoPopUpMold(CMapInfoPopUpMold tpMapInfoPopUpMold)
    {
        mpMapInfoPopUpMold = tpMapInfoPopUpMold;
    }
}
