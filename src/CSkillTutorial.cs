/*
 * Steps through the tutorial pages, one page per StartTutorial call. Each step hides the previous
 * page, shows the next and advances mIndex. A call made after the last page has been shown closes
 * the mold. The first-start button hides itself before the first step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CSkillTutorial : CMold
{
    public GameObject[] mpSkillTutorialArray;
    private int mIndex;
    public Button mpFirstStartBtn;

    public void Create()
    {
        
    }

    public void StartTutorial()
    {
        StartCoroutine(Tutorial());
    }

    IEnumerator Tutorial()
    {
        if (mIndex < mpSkillTutorialArray.Length)
        {
            if(mIndex > 0)
            {
                mpSkillTutorialArray[mIndex - 1].SetActive(false);
            }
            mpSkillTutorialArray[mIndex].SetActive(true);
            mIndex++;
        }
        else
        {
            Close();
        }
        yield return null;
    }

    public void OnClickBtn_firstStart()
    {
        mpFirstStartBtn.gameObject.SetActive(false);
        StartTutorial();
    }
}
