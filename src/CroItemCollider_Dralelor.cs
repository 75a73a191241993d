/*
 * A skill cursor that tracks which jewel its trigger collider is over and, once confirmed, plays a
 * timed effect sequence before firing the skill through GameController. The trigger callbacks keep
 * pointer set to the jewel under the cursor and tell GameController to mark or unmark it. The
 * confirm handlers start a coroutine that does nothing unless pointer is non-null. The normal path
 * deducts one use from the skill store for the current event type. The tutorial path calls
 * CroSkillShot directly and then runs the cancel routine to close the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CroItemCollider_Dralelor : MonoBehaviour
{
    private bool useItem;
   
    public JewelObj pointer;
    private JewelObj exPointer;
    public GameObject parent;
    public GameObject boombeffect;
    public GameObject boombeffect2;

    public GameObject cursor;
    private Transform curTran;

    private bool ishold;

    public GameObject EffectAni;

    public Button ok;
    public Button cancel;

    void Start()
    {
        GameController.action.useItem = true;
      
        curTran = cursor.transform;
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // This runs on every physics step while the colliders overlap, so pointer follows the
            // last overlapped jewel; the JewelObj sits on the parent of the tagged collider.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItem(pointer.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItemColliderClose(exPointer.gameObject);
            // Because pointer is cleared here, a confirm press over empty space does nothing. If
            // another jewel still overlaps, the next OnTriggerStay2D sets pointer again.
            pointer = null;
        }
    }
    
    public void buttonClick()
    {

        ShowEffect();

    }

    public void Tuto_buttonClick()
    {
        Tuto_ShowEffect();
    }
    public void buttonClick_Cancel()
    {
        // Resetting the slot flag to 0 matters because ShowEffect_Coroutine reads it to choose
        // between deducting the stored count and switching the slot skill off.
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

    void Tuto_ShowEffect()
    {
        StartCoroutine(Tuto_ShowEffect_Coroutine());
    }

    IEnumerator ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            Timer.timer.state = false;
            // Both buttons stay disabled for the whole sequence, about 2.0 s, so a second press
            // cannot start a second coroutine.
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;

            EffectSpawner.effect.bottomskillLock();

            EffectAni.SetActive(true);

            // The timing runs 1.3 s for the animation, then 0.7 s until the shot, then 0.5 s until
            // the UI is restored, about 2.5 s in total.
            yield return new WaitForSeconds(1.3f);

            boombeffect.SetActive(true);
            // The effect uses the cursor's x and y with z set to -500.
            boombeffect.transform.localPosition = new Vector3(curTran.localPosition.x, curTran.localPosition.y, -500);
            SoundController.Sound.Dralelor_Cro_SkillSoundFx();
            curTran.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.7f);
            GameController.action.ShotCola();
            ok.interactable = true;
            cancel.interactable = true;

            // The event type selects the store, always under key 2005: 0 is normal, 1 is event, 4
            // is mega stage, and any other value is battle event. Only the normal case writes to
            // PlayerPrefs. When the slot flag is set, no count is deducted; the flag is reset and
            // the slot skill is turned off instead.
            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    CGamePlayerMgr.GetInst().mDICSkill[2005].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2005].mCount--;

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
                CGamePlayerMgr.GetInst().mDICEventSkill[2005].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2005].mCount--;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2005].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2005].mCount--;
            }
            else
            {
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2005].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2005].mCount--;
            }

            yield return new WaitForSeconds(0.5f);
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            boombeffect.SetActive(false);
            parent.SetActive(false);

            curTran.GetChild(0).gameObject.SetActive(true);
            // The stage label is built from lv, so lv 12 sends "12 Stage".
            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Cro", 1, false);
        }
    }

    IEnumerator Tuto_ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;

            EffectSpawner.effect.bottomskillLock();

            EffectAni.SetActive(true);

            yield return new WaitForSeconds(1.4f);
            EffectAni.SetActive(false);
            boombeffect.SetActive(true);
            boombeffect.transform.localPosition = new Vector3(curTran.localPosition.x, curTran.localPosition.y, -500);
            yield return new WaitForSeconds(0.7f);
            // The tutorial path deducts no count. buttonClick_Cancel then resets the slot flag,
            // clears pointer and hides the panel.
            GameController.action.CroSkillShot(pointer);
            ok.interactable = true;
            cancel.interactable = true;

            buttonClick_Cancel();
            parent.SetActive(false);
            boombeffect.SetActive(false);
        }
    }
}
