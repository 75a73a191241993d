/*
 * Announces the current mega-stage mission by setting step and name sprites, then playing one of
 * two Animation clips depending on whether this is the first step. After three seconds it hides
 * itself and tells GameController.action the announcement is over. Start hides the linked panel
 * object if that object begins active in the hierarchy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CMegaStageMissionPanel : MonoBehaviour {

    public Image missionStepImages;
    public Image missionNameImages;

    public Sprite[] missionStepSprites;
    public Sprite[] missionNameSprites;

    public Image mpClearStep;
    public Sprite[] mpClearStepSprites;

    public Animator thisAnimator;
    public Animation ani;

    public GameObject mpMegaStageMissionPanel;

    void Start()
    {
        if(mpMegaStageMissionPanel != null && mpMegaStageMissionPanel.activeInHierarchy)
        {
            mpMegaStageMissionPanel.SetActive(false);
        }
    }

    /// <summary>
    /// missionStep and missionType index the sprite arrays directly. Any step other than 1 also
    /// picks a clear-step sprite at missionStep - 2, so step 2 uses element 0 and step 3 uses
    /// element 1.
    /// </summary>
    public void MissionSetting(int missionStep, int missionType) //미션스텝, 미션 종류
    {
        missionStepImages.sprite = missionStepSprites[missionStep];
        missionNameImages.sprite = missionNameSprites[missionType];

        gameObject.SetActive(true);
        if(missionStep == 1)
        {
            StartCoroutine(Co_SetMission());
        }
        else
        {
            mpClearStep.sprite = mpClearStepSprites[missionStep - 2];           
            StartCoroutine(Co_SetClearStep());
        }

        // Invoke_Setoff is also reached from each coroutine after its own three-second wait.
        Invoke("Invoke_Setoff", 3.0f);


    }

    void Invoke_Setoff()
    {
        gameObject.SetActive(false);
        GameController.action.MissionSetoff();
    }

    IEnumerator Co_SetClearStep()
    {
        // The Animation component is fetched and enabled each time before playing, so the clip
        // starts even if the component was left disabled.
        ani = gameObject.GetComponent<Animation>();
        ani.enabled = true;
        ani.Play("MegastageMissionChangeAni");


        yield return new WaitForSeconds(3.0f);
        Invoke_Setoff();
    }

    IEnumerator Co_SetMission()
    {
        ani = gameObject.GetComponent<Animation>();
        ani.enabled = true;
        ani.Play("MegastageMissionAni");

        yield return new WaitForSeconds(3.0f);
        Invoke_Setoff();
    }
    

}
