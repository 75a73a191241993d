/*
 * Handles a skill cursor that fires twice. Like the single-shot cursor, trigger overlap with a
 * jewel's "SkillCollider" child sets pointer and highlights that type, and exit clears both
 * without playing a sound. Confirming locks the UI and plays the cast effect for 1.3 s. It then
 * restarts dralelorEffect and shoots the pointed type, and after 1.5 s restarts it and shoots a
 * random type, then waits 2 s before releasing the block rings. It then restores the UI, takes one
 * use from the dictionary chosen by mEventType, sets isMoving and clears useItem. The tutorial
 * variant fires only the first shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SameBlockItem_Dralelor : MonoBehaviour
{

    public JewelObj pointer;
    public GameObject parent;
    private JewelObj pointerSave;

    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.magicTESTeffect(pointer.jewel.JewelType);
        }
    }

    /// <summary>
    /// Clearing pointer here makes a later OK press do nothing until the cursor overlaps a jewel
    /// again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.magicTESTeffectRE(pointer.jewel.JewelType);
            pointer = null;
        }
    }
    public GameObject effectAni;
    public Button ok;
    public Button cancel;
    public GameObject dralelorEffect;
    public void ButtonClick()
    {
        ShowEffect();
    }

    public void tuto_ButtonClick()
    {
        Tuto_ShowEffect();
    }

    /// <summary>
    /// Cancels without spending a use: it resets the slot flag and every highlight, hides the
    /// parent and hands control back.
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

    public void Tuto_ShowEffect()
    {
        StartCoroutine(Tuto_ShowEffect_Coroutine());
    }

    /// <summary>
    /// The whole sequence lasts about 4.8 s (1.3 + 1.5 + 2). With no pointed jewel nothing happens.
    /// </summary>
    IEnumerator ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            // The timer, both buttons and the parent's collider are locked before the first wait
            // so the sequence cannot be started or cancelled twice.
            Timer.timer.state = false;
            ok.interactable = false;
            cancel.interactable = false;
            // useItem is set true before each shot and set false only once the sequence ends.
            GameController.action.useItem = true;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            effectAni.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            effectAni.SetActive(false);
            // Turning the object off and on again re-runs its OnDisable and OnEnable, so the
            // effect restarts for each shot.
            dralelorEffect.SetActive(false);
            dralelorEffect.SetActive(true);
            GameController.action.magicSkillShot(pointer.jewel.JewelType);
            GameController.action.useItem = true;
            // This object's own circle collider stays off from after the first shot until the
            // sequence ends.
            GetComponent<CircleCollider2D>().enabled = false;
            yield return new WaitForSeconds(1.5f);
            GameController.action.useItem = true;
            dralelorEffect.SetActive(false);
            dralelorEffect.SetActive(true);
            // The second shot's type comes from Random.Range with int bounds, which excludes the
            // upper bound, so it is 0 to 5 and may repeat the first type.
            GameController.action.magicSkillShot(UnityEngine.Random.Range(0, 6));
            yield return new WaitForSeconds(2f);
            GameController.action.BlockRingSetoff();
            // Re-enabled before the parent is hidden so the cursor can detect jewels the next time
            // it opens.
            GetComponent<CircleCollider2D>().enabled = true;
            ok.interactable = true;
            cancel.interactable = true;
            parent.SetActive(false);
            dralelorEffect.SetActive(false);

            // The deduction is the same as in the single-shot cursor. In mode 0 a normal slot
            // spends from mDICSkill and saves "skill", and the Dralelor slot is only switched off.
            // Modes 1 and 4 and every other value spend from their own dictionaries.
            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    CGamePlayerMgr.GetInst().mDICSkill[2008].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2008].mCount--;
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
                CGamePlayerMgr.GetInst().mDICEventSkill[2008].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2008].mCount--;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2008].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2008].mCount--;
            }
            else
            {
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2008].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2008].mCount--;
            }
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            // Runs after the counts are refreshed: it sets isMoving and clears the useItem flag
            // held during the sequence.
            GameController.action.isMoving = true;
            GameController.action.useItem = false;

            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Magic", 1);
            EffectSpawner.effect.CageHpSet();
        }

    }

    /// <summary>
    /// The tutorial fires one shot on the pointed type and hides the same-block effect, without
    /// dralelorEffect, the random second shot or count changes.
    /// </summary>
    IEnumerator Tuto_ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            effectAni.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            GameController.action.magicSkillShot(pointer.jewel.JewelType);
            GameController.action.BlockRingSetoff();
            EffectSpawner.effect.SameBlockHide();
            ok.interactable = true;
            cancel.interactable = true;
            parent.SetActive(false);
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            EffectSpawner.effect.CageHpSet();
        }

    }
}
