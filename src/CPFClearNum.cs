/*
 * Shows one digit as a sprite from a clear-font array, taken from the event map info mold through
 * SetNum or from the win-event UI through SetNum2.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPFClearNum : MonoBehaviour
{
    public Image mpSprite;
    public CMapEventMapInfoMold mpMapEventMapInfoMold;
    public WinEventUI mpWinEventUI;

    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void SetMapEventMapInfoMold(CMapEventMapInfoMold tMapEventMapInfoMold)
    {
        mpMapEventMapInfoMold = tMapEventMapInfoMold;
    }

    public void SetWinEventUI(WinEventUI tWinEventUI)
    {
        mpWinEventUI = tWinEventUI;
    }

    public void SetNum(int tNum)
    {
        // SetMapEventMapInfoMold must run first; tNum indexes mClearFont directly.
        mpSprite.sprite = mpMapEventMapInfoMold.mClearFont[tNum];
    }
    public void SetNum2(int tNum)
    {
        mpSprite.sprite = mpWinEventUI.mClearFont[tNum];
    }

    public void SetNum3(float tNum)
    {
    }
}
