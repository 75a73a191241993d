/*
 * Handles a skill cursor for one jewel colour. While its trigger overlaps a jewel's
 * "SkillCollider" child, it stores that jewel in pointer and asks GameController to highlight the
 * jewel's type, and leaving clears the highlight and pointer. ButtonClick starts a coroutine that
 * locks the timer and buttons, plays an effect for 1.3 s, fires magicSkillShot on the pointed
 * type, restores the UI and takes one use from the skill dictionary chosen by mEventType. Cancel
 * resets the slot flag and the highlights and reopens the bottom bar. The tutorial path fires the
 * same shot without stopping the timer, deducting a count or sending analytics.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SameBlockItem : MonoBehaviour {

    public JewelObj pointer;
    public JewelObj exPointer;
    public GameObject parent;
    

    // Use this for initialization
    void Start()
    {
        // useItem is set true as soon as this component starts.
        GameController.action.useItem = true;
    }

    /// <summary>
    /// Stay fires on each physics step during overlap, so the highlight call repeats and pointer
    /// follows the last overlapping jewel. The tagged collider sits on a child of the jewel, so the
    /// JewelObj is read from its parent.
    /// </summary>
    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.magicTESTeffect(pointer.jewel.JewelType);
        }
    }

    /// <summary>
    /// Because pointer is cleared on exit, pressing OK after the cursor leaves every jewel does
    /// nothing, since both coroutines check pointer first.
    /// </summary>
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.magicTESTeffectRE(pointer.jewel.JewelType);
            pointer = null;
            SoundController.Sound.MagicSkillAni();
        }
    }

    public GameObject effectAni;
    public Button ok;
    public Button cancel;
    public void ButtonClick()
    {
        ShowEffect();
    }

    public void tuto_ButtonClick()
    {
        Tuto_ShowEffect();
    }

    /// <summary>
    /// Clears the slot flag and every highlight, hides the cursor's parent and gives control back,
    /// without spending a use.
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
    /// With no pointed jewel the coroutine does nothing, and the buttons stay interactable.
    /// </summary>
    IEnumerator ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            // The timer stops, and both buttons and the parent's collider are disabled before the
            // 1.3 s wait, so the skill cannot be confirmed or cancelled again mid-effect.
            Timer.timer.state = false;
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            effectAni.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            effectAni.SetActive(false);
            GameController.action.magicSkillShot(pointer.jewel.JewelType);
            GameController.action.BlockRingSetoff();
            EffectSpawner.effect.SameBlockHide();
            ok.interactable = true;
            cancel.interactable = true;
            parent.SetActive(false);
            // In mode 0 a normal slot takes one use from mDICSkill and saves the skill string to
            // PlayerPrefs "skill" (LoseUI deletes it after a successful save). The Dralelor slot
            // instead resets its flag and turns that slot off, with no count change. Modes 1 and 4
            // use their own dictionaries, and any other value uses the battle dictionary, and none
            // of these three touch PlayerPrefs.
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
            // The bottom bar is refreshed after the deduction, so it shows the new count.
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            // Sends an analytics event for the magic skill on the current stage.
            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Magic", 1);
            EffectSpawner.effect.CageHpSet();
        }
    }

    /// <summary>
    /// The tutorial path leaves the timer running and does not change skill counts.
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
