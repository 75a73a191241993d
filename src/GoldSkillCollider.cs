/*
 * Lets the player aim a gold skill at a jewel and then fire it. The trigger callbacks keep
 * `pointer` set to the jewel under the skill collider and tell `GameController` to mark or unmark
 * it. OK starts a timed coroutine that plays the effects and sound, fires the shot and restores
 * the UI. It then takes one gold item from whichever stock the current event type uses, refreshes
 * the counts and sends an analytics hit. Cancel clears the target and reopens the bottom UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SA.Analytics.Google;

public class GoldSkillCollider : MonoBehaviour {

    bool useItem;
    public JewelObj pointer;
    JewelObj exPointer;
    public GameObject parent;
    public GameObject parent0;
    public GameObject skillEffect;
    public GameObject afterEffect;
    public Button ok;
    public Button cancel;

    int a;

    void Start()
    {
        GameController.action.useItem = true;
    }
    /// <summary>
    /// Runs every physics step while overlapping, so `GoldSkill` is called again each step. The
    /// target is the `JewelObj` on the parent of the collider tagged "SkillCollider".
    /// </summary>
    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = (JewelObj)c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.GoldSkill(pointer.gameObject);
        }
    }

    /// <summary>
    /// Clearing `pointer` on exit means pressing OK with nothing under the collider does nothing.
    /// </summary>
    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = (JewelObj)c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.GoldSkillColliderClose(exPointer.gameObject);
            pointer = null;
        }
    }

    public void buttonClick()
    {
        ShowEffect();
    }

    /// <summary>
    /// Resetting the Dralelor flag here makes the next confirmed shot count against ordinary stock.
    /// </summary>
    public void buttonClick_Cancel()
    {
        CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
        GameController.action.magicTESTeffectREfalse();
        pointer = null;
        parent.SetActive(false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        GameController.action.isSkillControll = false;
    }

    void ShowEffect()
    {
        StartCoroutine(ShowEffect_Coroutine());
    }

    /// <summary>
    /// The whole sequence is guarded by `pointer`; if it is null, the coroutine ends at once.
    /// </summary>
    IEnumerator ShowEffect_Coroutine()
    {
        if(pointer != null)
        {
            // Stops the timer and disables both buttons so no second press can start another run
            // during the 2.1 s (1.4 + 0.5 + 0.2) sequence.
            Timer.timer.state = false;
            ok.interactable = false;
            cancel.interactable = false;
            EffectSpawner.effect.bottomskillLock();
            skillEffect.SetActive(true);
            parent0.transform.GetChild(1).gameObject.SetActive(false);

            yield return new WaitForSeconds(1.4f);

            // Turning it off and then on restarts the effect even if it was still active.
            afterEffect.SetActive(false);
            afterEffect.SetActive(true);
            // A slot count of 4 or more picks the Dralelor sound; 3 or fewer picks the normal one.
            if (CGamePlayerMgr.GetInst().mDICCharInfo[1010].slotCnt > 3)
            {
                SoundController.Sound.Dralelor_Gold_SkillSoundFx();
            }
            else
            {
                SoundController.Sound.GoldSkillFx();
            }
            yield return new WaitForSeconds(0.5f);
            // The shot lands 1.9 s after the press.
            GameController.action.GoldSkillShot();

            yield return new WaitForSeconds(0.2f);
            parent.SetActive(false);
            parent0.transform.GetChild(1).gameObject.SetActive(true);
            afterEffect.SetActive(false);
            ok.interactable = true;
            cancel.interactable = true;

            // 스킬 아이템 개수 차감
            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                // A shot from the Dralelor slot turns that slot off and leaves the stock untouched.
                // Only this branch saves to PlayerPrefs.
                if(CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    CGamePlayerMgr.GetInst().mDICSkill[2013].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2013].mCount--;
                    PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
                }
                else
                {
                    CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                    GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
                }         
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 1)
            {
                // Event stock is decremented in memory only, with no save.
                CGamePlayerMgr.GetInst().mDICEventSkill[2013].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2013].mCount--;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2013].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2013].mCount--;
            }
            else
            {
                // Any event type other than 0, 1 or 4 draws from the battle event stock.
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2013].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2013].mCount--;
            }
            // The bottom UI is reopened before its skill count is refreshed, so the new count
            // shows.
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();

            // 스킬 아이템 하단 갯수 갱신
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            // For level 5, the category is "5 Stage".
            Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Gold", 1, false);
            EffectSpawner.effect.CageHpSet();
        }
    }
}
