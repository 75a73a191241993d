/*
 * Shows one digit sprite taken from the mStageFont array of whichever of three molds it was linked
 * to. Each SetNum variant reads only its own mold, so the matching setter must run before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFStageNum : MonoBehaviour {
    public Image mpSprite;
    public CEventStageMold mpEventStageMold;
    public CEventRankMold mpEventRankMold;
    public CMapEventStageMold mpMapEventStageMold;
    public void SetEventStageMold(CEventStageMold tEventStageMold)
    {
        mpEventStageMold = tEventStageMold;
    }
    public void SetEventRankMold(CEventRankMold tEventRankMold)
    {
        mpEventRankMold = tEventRankMold;
    }
    public void SetMapEventStageMold(CMapEventStageMold tMapEventStageMold)
    {
        mpMapEventStageMold = tMapEventStageMold;
    }
    public void SetNum(int tNum)
    {
        // tNum is used directly as an index, so it must lie within mStageFont's bounds.
        mpSprite.sprite = mpEventStageMold.mStageFont[tNum];
    }
    public void SetNum2(int tNum)
    {
        mpSprite.sprite = mpEventRankMold.mStageFont[tNum];
    }
    public void SetNum3(int tNum)
    {
        mpSprite.sprite = mpMapEventStageMold.mStageFont[tNum];
    }
    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
