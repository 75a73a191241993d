/*
 * Pages through an array of tutorial pages, keeping the page at mIndex open. Ending the tutorial
 * stores first_main = 1 in PlayerPrefs and hides it.
 */
using UnityEngine;

public class CTutorialMold : MonoBehaviour {

    public MainManager mpMainManager;

    public CTutorial[] mpTutorialArray;
    int mIndex;

    public void Open()
    {
        gameObject.SetActive(true);

        // mIndex keeps its value from earlier openings, so the page last shown is closed before
        // going back to page 0.
        mpTutorialArray[mIndex].Close();
        mIndex = 0;
        mpTutorialArray[0].Open();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void SetMainManager(MainManager tpMainManager)
    {
        mpMainManager = tpMainManager;
    }

    public void OnClickBtn_NextTutorial() // 다음 튜토리얼 버튼
    {
        // Stops at the last page: with 4 pages, index 3 does nothing.
        if(mpTutorialArray.Length - 1 > mIndex)
        {
            mIndex++;
            mpTutorialArray[mIndex - 1].Close();
            mpTutorialArray[mIndex].Open();
        }
    }

    public void OnClickBtn_PrevTutorial() // 이전 튜토리얼 버튼
    {
        if (0 < mIndex)
        {
            mIndex--;
            mpTutorialArray[mIndex + 1].Close();
            mpTutorialArray[mIndex].Open();
        }
    }

    public void OnClickBtn_EndTutorial() // 튜토리얼 종료 버튼
    {
        PlayerPrefs.SetInt("first_main", 1);
        Close();
    }
}
