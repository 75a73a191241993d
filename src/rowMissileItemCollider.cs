/*
 * Drives a row-missile item over the board. While its trigger overlaps a jewel's SkillCollider
 * child, it records that jewel, reports it to GameController and moves parent0 and the missile to
 * that jewel's row; leaving clears the target. Confirming plays the shot, fires after 1 s, hides
 * the item and charges one use of skill 2001 or the special slot. Cancelling hides the item and
 * restores the bottom skill controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class rowMissileItemCollider : MonoBehaviour
{
    public JewelObj pointer;
    JewelObj exPointer;
    public GameObject parent;
    public GameObject parent0;
    public GameObject RowMissileffect;
    public Animator Missile;
    public GameObject MissileObj;

    int count = 0;
    Vector3 roc;


    void Start()
    {
        // Tells GameController an item is in use as soon as this object starts.
        GameController.action.useItem = true;
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // The jewel is the parent of the collider hit, and only its y is copied, so the
            // missile keeps its x.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItem(pointer.gameObject);
            parent0.transform.position = new Vector2(parent0.transform.position.x, pointer.transform.position.y);
            MissileObj.transform.position = new Vector2(MissileObj.transform.position.x, pointer.transform.position.y);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItemColliderClose(exPointer.gameObject);
            // With no target left, confirming does nothing.
            pointer = null;
        }
    }

    public void buttonClick()
    {
        ShowEffect();
    }
    public void buttonClick_Cancel()
    {
        GameController.action.magicTESTeffectREfalse();
        pointer = null;
        parent.SetActive(false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        GameController.action.isSkillControll = false;
    }

    void ShotRowMissile()
    {
        GameController.action.ShotBike();
    }

    void ShowEffect()
    {
        StartCoroutine(ShowEffect_Coroutine());
    }

    IEnumerator ShowEffect_Coroutine()
    {
        // Without a target the coroutine ends at once and the item stays open.
        if (pointer != null)
        {
            // Disabling the collider keeps the target from changing during the shot animation.
            parent.GetComponent<BoxCollider2D>().enabled = false;

            EffectSpawner.effect.bottomskillLock();

            Missile.SetTrigger("Shot");

            // Gives the Shot animation 1 s before the missile is fired.
            yield return new WaitForSeconds(1f);

            ShotRowMissile();
            parent.SetActive(false);

            // 스킬 사용횟수 갱신
            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                // A non-zero mIsDralelorSkillSlot uses up that slot instead of skill 2001's count.
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    CGamePlayerMgr.GetInst().mDICSkill[2001].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2001].mCount -= 1;
                    PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
                }
                else
                {
                    // Clears the special slot flag and switches its skill button off, leaving
                    // skill 2001's count untouched.
                    CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                    GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
                }
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 1)
            {
                CGamePlayerMgr.GetInst().mDICEventSkill[2001].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2001].mCount -= 1;
            }

            // Saved in every branch, including event play.
            PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());

            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
            // GA 체크 스킬 사용
            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Row Missile", 1, false);
        }
    }
}
