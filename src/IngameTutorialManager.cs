/*
 * Keeps only the tutorial panels that match the current stage number and destroys the others when
 * the object wakes. The stage is read from server answers stored on the CGamePlayerMgr singleton,
 * and the event type picks which answer is used. A switch on that number picks which panel fields
 * are destroyed. CloseTutorial then dismisses whatever remains and hands control to
 * GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameTutorialManager : MonoBehaviour
{
    private IngameTutorialManager tutorialManager;
    public int eeee;
    public GameObject tuto_Egg;
    public GameObject tuto_Obstacle;
    public GameObject tuto_Escape;
    public GameObject tuto_Block;
    public GameObject tuto_Boss;
    public GameObject tuto_Rainbow;
    public GameObject tuto_SpBoss;
    public GameObject tuto_RandomSkill;

    void Awake()
    {
        tutorialManager = this;

        // Zero is only a start value, because both branches below overwrite it.
        int _stage = 0;

        // A Start event takes the player's current level from the stored login answer, and any
        // other event type takes the stage from the stored event-stage answer. Neither chain is
        // null-checked, so the chosen answer must be filled before Awake runs.
        if (CGamePlayerMgr.GetInst().mEventType == EventType.Start)
        {
            _stage = CGamePlayerMgr.GetInst().mLoginAns.result.info.currentLevel;
        }
        else
        {
            _stage = CGamePlayerMgr.GetInst().mEventGetStageAns.result.eventStage.stage;
        }

        // Each listed stage destroys every panel it does not show. For example, stage 5 destroys
        // all but tuto_Egg and stage 10 destroys all but tuto_Boss.
        switch (_stage)
        {
            // Stage 1 keeps only tuto_Obstacle, and stage 2 below keeps only tuto_RandomSkill.
            case 1:
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Block);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                break;
            case 2:
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Block);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                break;
            case 5:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Block);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                break;
            case 10:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Block);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                break;
            case 11:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Block);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                break;
            case 16:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                break;
            // Neither stage 201 nor stage 210 destroys tuto_Block, so 201 keeps tuto_Rainbow and
            // tuto_Block, and 210 keeps tuto_SpBoss and tuto_Block.
            case 201:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_SpBoss);
                break;
            case 210:
                UnityEngine.GameObject.Destroy(tuto_RandomSkill);
                UnityEngine.GameObject.Destroy(tuto_Egg);
                UnityEngine.GameObject.Destroy(tuto_Escape);
                UnityEngine.GameObject.Destroy(tuto_Obstacle);
                UnityEngine.GameObject.Destroy(tuto_Boss);
                UnityEngine.GameObject.Destroy(tuto_Rainbow);
                break;
            // Any unlisted stage removes this whole object along with all its panels, so no
            // tutorial appears.
            default:
                UnityEngine.GameObject.Destroy(this.gameObject);
                break;
        }
    }

    /// <summary>
    /// Asks GameController to set up play first, then deactivates this object instead of destroying
    /// it, so the object still exists afterwards.
    /// </summary>
    public void CloseTutorial()
    {
        GameController.action.SetUpPlayTutorial();
        this.gameObject.SetActive(false);
    }
}
