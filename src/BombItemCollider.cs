/*
 * Drives the bomb item's targeting overlay. While the overlay's trigger touches a jewel's
 * SkillCollider, that jewel becomes the target: it is passed to GameController.action.BoombItem
 * and the cursor snaps onto it, and leaving the jewel hands it to BoombItemColliderClose and
 * clears the target. The OK button plays the blast at the cursor, waits 0.65 seconds, fires the
 * bomb at the target and closes the overlay. It then charges the use to the skill dictionary
 * chosen by mEventType and refreshes the bottom skill UI. Cancel resets the slot flag and closes
 * the overlay without firing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombItemCollider : MonoBehaviour
{
    private bool useItem = false;

    /// <summary>
    /// Jewel currently under the overlay; null before any contact and after an exit or cancel, and
    /// ShowEffect_Coroutine does nothing while it is null.
    /// </summary>
    public JewelObj pointer;
    private JewelObj exPointer;

    public GameObject parent;
    public GameObject boombeffect;
    public GameObject cursor;

    /// <summary>
    /// Cached in Start; the blast effect copies its local x and y.
    /// </summary>
    private Transform curTran;

    // 마우스가 눌려있는 상태 인지..

    private bool ishold = false;

    public Button ok;
    public Button cancel;

    private void Start()
    {
        // Raised when the overlay starts; nothing in this class lowers it again.
        GameController.action.useItem = true;
        curTran = cursor.transform;
    }
    /// <summary>
    /// Runs on every physics step of an overlap and overwrites pointer each time, so the jewel
    /// reported last becomes the target.
    /// </summary>
    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // The SkillCollider is a child of the jewel, so the JewelObj is read from its parent.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItem(pointer.gameObject);

            cursor.transform.position = pointer.transform.position;
        }
    }

    /// <summary>
    /// pointer is cleared on any SkillCollider exit; if another jewel still overlaps, the next stay
    /// callback sets it again.
    /// </summary>
    private void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BoombItemColliderClose(exPointer.gameObject);

            pointer = null;
        }
    }
    public void buttonClick()
    {
        ShowEffect();
    }
    /// <summary>
    /// Cancel path: clears the slot flag, drops the target and brings the bottom item buttons back
    /// without consuming anything.
    /// </summary>
    public void buttonClick_Cancel()
    {
        CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;      // 초코로딩에서 사용하는 부분 초기화
        GameController.action.magicTESTeffectREfalse();
        pointer = null;

        parent.SetActive(false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open(); // 아이템 버튼이 나오도록 하기 위해
        GameController.action.isSkillControll = false;

    }


    /// <summary>
    /// Uses pointer, so it must run before anything clears the target.
    /// </summary>
    private void shotBoomb()
    {
        GameController.action.ShotBoomb(pointer);
        parent.SetActive(false);
    }

    private void ShotBoomboff()
    {
        boombeffect.SetActive(false);

    }

    void ShowEffect()
    {
        StartCoroutine(ShowEffect_Coroutine());
    }

    /// <summary>
    /// Does nothing at all when no jewel is targeted, so pressing OK with no target leaves the
    /// overlay open.
    /// </summary>
    IEnumerator ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            // Both buttons stay locked for the 0.65 s wait, so neither can start a second run or
            // cancel halfway.
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();

            boombeffect.SetActive(true);
            // Keeps the cursor's local x and y but fixes z at -500.
            boombeffect.transform.localPosition = new Vector3(curTran.localPosition.x, curTran.localPosition.y, -500);
            // Lets the blast effect play before the bomb is fired.
            yield return new WaitForSeconds(0.65f);
            shotBoomb();
            // Buttons are re-enabled before hiding, so they work the next time the overlay is
            // shown.
            ok.interactable = true;
            cancel.interactable = true;
            parent.SetActive(false);

            // 아이템 사용시 dictionary에 저장

            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                // In mode 0, a nonzero mIsDralelorSkillSlot means the bomb came from that slot. The
                // stored count is then not charged and the slot is reset instead.
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    // Raises the use count, lowers the stock by one and saves all skills to
                    // PlayerPrefs under "skill"; only this branch saves.
                    CGamePlayerMgr.GetInst().mDICSkill[2004].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2004].mCount--;
                    PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
                }
                else
                {
                    CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;      // 초코사용시 초기화
                    GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
                }
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 1)
            {
                // Event types 1 and 4 keep their own counts and are not written to PlayerPrefs
                // here.
                CGamePlayerMgr.GetInst().mDICEventSkill[2004].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2004].mCount--;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2004].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2004].mCount--;
            }
            else
            {
                // Any mEventType other than 0, 1 or 4 is charged here.
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2004].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2004].mCount--;
            }

            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open(); // 아이템 버튼이 나오도록 하기 위해
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

            // Category is the level plus " Stage", e.g. lv 12 gives "12 Stage", with action
            // "Skill", label "Bomb" and value 1.
            SA.Analytics.Google.Manager.Client.SendEventHit((GameController.action.lv)+ " Stage", "Skill", "Bomb", 1, false);
            EffectSpawner.effect.CageHpSet();
        }

    }
}
