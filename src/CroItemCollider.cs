using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SA.Analytics.Google;

/// <summary>
/// Cross bomb booster: the cursor follows the gem under the drag, and confirming plays the bomb on
/// that gem and charges one use to the current mode's pool.
/// </summary>
public class CroItemCollider : MonoBehaviour
{

    bool useItem = false;

    // 아이템 슬라이드로 접촉했을 때 해당 아이템의 정보
    public JewelObj pointer;
    // 기존 접촉했을 때의 아이템 정보
    JewelObj exPointer;

    // 아이템에 부모 오브젝트 수
    public GameObject parent;
    public GameObject boombeffect;
    public GameObject boombeffect2;

    public GameObject cursor;
    Transform curTran;

    bool ishold;

    public GameObject EffectAni;

    public Button ok;
    public Button cancel;
    void Start()
    {
        // 아이템을 사용했는지 안했는지 구별
        GameController.action.useItem = true;
        curTran = cursor.transform;
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItem(pointer.gameObject);
            // The explosion effect later takes its position from the cursor, so keeping the cursor
            // on the aimed gem places the blast there.
            cursor.transform.position = pointer.transform.position;
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItemColliderClose(exPointer.gameObject);
            // Leaving a gem clears the aim, so confirming between gems does nothing.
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
        // Cancelling also drops a pending Dralelor slot, so the next use is charged to the player's
        // own skill.
        CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;      //[Skill][Dralelor]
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
            // The buttons stay off for the 2 s animation so the shot cannot be cancelled or fired
            // again partway through. They are turned back on before the window closes, so they
            // work the next time it opens.
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();

            EffectAni.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            EffectAni.SetActive(false);

            boombeffect.SetActive(true);

            boombeffect.transform.localPosition = new Vector3(curTran.localPosition.x, curTran.localPosition.y, -500);
            yield return new WaitForSeconds(0.7f);
            // The hit lands 2.0 s after confirming: 1.3 s of animation plus 0.7 s of explosion.
            GameController.action.CroSkillShot(pointer);
            ok.interactable = true;
            cancel.interactable = true;
            //사용 완료, 스킬 창 닫기
            parent.SetActive(false);

            //[Skill] 스킬 사용 갯수 차감
            if (CGamePlayerMgr.GetInst().mEventType == GameController.EVENTTYPE.NORMAL)
            {
                // For the player's own skill the count drops and is saved under "skill". For the
                // Dralelor slot nothing is charged and the slot goes back to 0.
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0) //[Skill][Dralelor] 0이면 유저가 장착한 스킬창의 스킬, 1이면 사이언 스킬창의 스킬
                {
                    ++CGamePlayerMgr.GetInst().mDICSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mUseCount;
                    --CGamePlayerMgr.GetInst().mDICSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mCount;
                    PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
                }
                else
                {
                    CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                    GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
                }
            }
            else if (CGamePlayerMgr.GetInst().mEventType == GameController.EVENTTYPE.EVENT_SPACE)
            {
                // The event mode counts change in memory only; nothing here saves them.
                ++CGamePlayerMgr.GetInst().mDICEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mUseCount;
                --CGamePlayerMgr.GetInst().mDICEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mCount;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == GameController.EVENTTYPE.MEGASTAGE)
            {
                ++CGamePlayerMgr.GetInst().mDICMegaStageSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mUseCount;
                --CGamePlayerMgr.GetInst().mDICMegaStageSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mCount;
            }
            else
            {
                // Any mode other than the three above is charged to the battle event pool.
                ++CGamePlayerMgr.GetInst().mDICBattleEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mUseCount;
                --CGamePlayerMgr.GetInst().mDICBattleEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_CRO].mCount;
            }
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

            boombeffect.SetActive(false);

            //Google Analytics - 스킬 사용 횟수 합산
            Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Cro");
        }
    }

    /// <summary>
    /// Tutorial shot: the animation runs 1.4 s instead of 1.3 s, the timer is left alone, and
    /// nothing is charged or reported.
    /// </summary>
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
            GameController.action.CroSkillShot(pointer);
            ok.interactable = true;
            cancel.interactable = true;

            // The cancel path runs after the hit to reset the Dralelor slot, reopen the bottom UI and
            // release skill control. The pointer has already been used, so clearing it here does
            // not affect the shot.
            buttonClick_Cancel();
            //사용 완료, 스킬 창 닫기
            parent.SetActive(false);
            boombeffect.SetActive(false);
        }
    }
}
