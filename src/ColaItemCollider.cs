/*
 * Aims and fires the cola missile skill at the column of the jewel under the skill slider. While a
 * "SkillCollider" trigger overlaps, pointer tracks that jewel and the panel and missile follow its
 * x position; leaving the trigger tells GameController to close that jewel and clears pointer. A
 * button press starts a coroutine that runs only when pointer is set: it plays the shot over one
 * second, calls GameController.action.ShotCola, closes the panel, charges one use to the skill
 * table for the current event type, refreshes the bottom UI and sends an analytics hit. The
 * tutorial path fires the same shot but leaves the timer, skill counts and analytics untouched.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Analytics.Google;

public class ColaItemCollider : MonoBehaviour
{
    bool useItem = false;
    // 아이템 슬라이드로 접촉했을 때 해당 아이템의 정보
    public JewelObj pointer;
    
    // 기존 접촉했을 때의 아이템 정보
    JewelObj exPointer;

    // 아이템에 부모 오브젝트 수
    public GameObject parent;
    public GameObject parent0;
    public GameObject colMissileffect;

    public Animator Missile;
    public GameObject MissileObj;
    
    void Start () {
        // Start runs once before the first frame, so GameController is flagged as soon as this
        // panel first becomes active.
        GameController.action.useItem = true;
    }

    /// <summary>
    /// This runs on every physics step while overlapping, so pointer always follows the jewel the
    /// slider is currently on; the collider's parent must carry a JewelObj.
    /// </summary>
    void OnTriggerStay2D(Collider2D c)
    {
        if(c.CompareTag("SkillCollider")){
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj> ();
            GameController.action.colMissileItem (pointer.gameObject);
            // Only x is copied, so the panel and missile slide along their own row; a jewel at x =
            // 1.5 moves parent0 to (1.5, parent0's own y).
            parent0.transform.position = new Vector2(pointer.transform.position.x,parent0.transform.position.y);
            MissileObj.transform.position = new Vector2(pointer.transform.position.x,MissileObj.transform.position.y);
        }
    }

    void OnTriggerExit2D(Collider2D c)
    {
        if(c.CompareTag("SkillCollider")){
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItemColliderClose (exPointer.gameObject);
            // With pointer cleared, a button press after the slider has left every jewel does
            // nothing, because both coroutines check pointer first.
            pointer = null;
        }
    }

     public void buttonClick()
     {
        ShowEffect();
     }

     public void tuto_buttonClick()
     {
        tuto_ShowEffect(); 
     }

     /// <summary>
     /// Unlike the cross bomb cancel, this leaves the Dralelor slot flag as it is.
     /// </summary>
     public void buttonClick_Cancel()
     {
        GameController.action.magicTESTeffectREfalse ();
        pointer = null;
        parent.SetActive (false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        // The skill-control flag is reset last, after the panel is hidden and the bottom UI has
        // reopened.
        GameController.action.isSkillControll = false;
      }

     void ShotColMissile()
     {
         GameController.action.ShotCola ();
     }
     
     void ShowEffect()
     {
        StartCoroutine (ShowEffect_Coroutine ());
     }

     void tuto_ShowEffect()
     {
        StartCoroutine (tuto_ShowEffect_Coroutine ());
     }
     
     /// <summary>
     /// pointer is checked only here at the start; ShotColMissile passes no jewel, so changes to
     /// pointer during the waits do not stop the shot.
     /// </summary>
     IEnumerator ShowEffect_Coroutine()
     {
        if (pointer != null) {
            Timer.timer.state = false;
             // The panel collider and the bottom skills are switched off before the first wait, so
             // they stay off for the whole 0.2 + 0.8 = 1.0 s sequence.
             parent.GetComponent<BoxCollider2D> ().enabled = false;
             EffectSpawner.effect.bottomskillLock ();

            Missile.SetTrigger("Shot");
            yield return new WaitForSeconds(0.2f);

            SoundController.Sound.LineAttackFx();
            yield return new WaitForSeconds (0.8f);
             ShotColMissile ();

             //사용 완료, 스킬 창 닫기
             parent.SetActive (false);

            //[Skill] 스킬 사용 갯수 차감
            if (CGamePlayerMgr.GetInst().mEventType == GameController.EVENTTYPE.NORMAL)
            {
                // Slot 0 is the player's own equipped skill, so its count drops and is saved under
                // "skill". Any other value means the Dralelor slot was used: nothing is charged and
                // the slot goes back to 0.
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    ++CGamePlayerMgr.GetInst().mDICSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mUseCount;
                    --CGamePlayerMgr.GetInst().mDICSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mCount;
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
                // In the event modes the counts change in memory only; only the NORMAL branch
                // writes them to PlayerPrefs.
                ++CGamePlayerMgr.GetInst().mDICEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mUseCount;
                --CGamePlayerMgr.GetInst().mDICEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mCount;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == GameController.EVENTTYPE.MEGASTAGE)
            {
                ++CGamePlayerMgr.GetInst().mDICMegaStageSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mUseCount;
                --CGamePlayerMgr.GetInst().mDICMegaStageSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mCount;
            }
            else
            {
                // Every event type other than NORMAL, EVENT_SPACE and MEGASTAGE is charged to the
                // battle event table.
                ++CGamePlayerMgr.GetInst().mDICBattleEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mUseCount;
                --CGamePlayerMgr.GetInst().mDICBattleEventSkill[CGamePlayerMgr.ePowerUpItem_Skill_Num.POWER_UP_ITEM_COLA].mCount;
            }
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            // The refresh comes after the count change, so the reopened bottom UI shows the new
            // count.
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

            //Google Analytics - 스킬 사용 횟수 합산
            Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Col Missile");
        }
     }

     /// <summary>
     /// Unlike the normal path, this leaves Timer.timer.state, the skill counts and analytics
     /// untouched.
     /// </summary>
     IEnumerator tuto_ShowEffect_Coroutine()
     {
        if (pointer != null) {
             parent.GetComponent<BoxCollider2D> ().enabled = false;
             EffectSpawner.effect.bottomskillLock ();

 
            Missile.SetTrigger("Shot");
            yield return new WaitForSeconds(0.2f);

            SoundController.Sound.LineAttackFx();
            yield return new WaitForSeconds (0.8f);
             ShotColMissile ();

             //사용 완료, 스킬 창 닫기
             parent.SetActive (false);

            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        }
     }
}
