/*
 * Drives the row-missile skill's targeting piece. While the piece overlaps a jewel's
 * SkillCollider, it remembers that jewel, reports it to GameController and lines the launcher and
 * missile up with the jewel's row; leaving the collider clears the target. The confirm button
 * starts a coroutine that acts only when a target is held: it plays the shot animation and sound,
 * calls GameController.ShotBike, hides the piece, then takes one use of skill 2001 from the stock
 * that matches CGamePlayerMgr's event mode. The tutorial path fires the same way but leaves the
 * counts and the timer alone, and cancel backs out without firing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class BikeItemCollider : MonoBehaviour {
	/// <summary>
	/// Jewel currently under the piece, or null when nothing is targeted; a null value makes both
	/// fire coroutines do nothing.
	/// </summary>
	public JewelObj pointer;
	/// <summary>
	/// Jewel the piece last left, kept only to pass to colMissileItemColliderClose.
	/// </summary>
	JewelObj exPointer;
    /// <summary>
    /// Root of the targeting piece. It is hidden after a shot or a cancel, and its BoxCollider2D is
    /// turned off when firing so that trigger events cannot change the target during the shot.
    /// </summary>
    public GameObject parent;
    public GameObject parent0;
    public GameObject RowMissileffect;
    int a;
    public Animator Missile;
    public GameObject MissileObj;
    Vector3 roc;
    void Start()
    {
        // Raises GameController's useItem flag when this component starts.
        GameController.action.useItem = true;
    }

    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // The tagged collider is a child of the jewel, so the JewelObj is read from its
            // parent; that parent must carry a JewelObj.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            // OnTriggerStay2D runs on every physics step while the overlap lasts, so
            // colMissileItem receives repeated calls for the same jewel.
            GameController.action.colMissileItem(pointer.gameObject);

            // Only y is copied, so the launcher and the missile follow the targeted row and keep
            // their own x.
            parent0.transform.position = new Vector2(parent0.transform.position.x, pointer.transform.position.y);
            MissileObj.transform.position = new Vector2(MissileObj.transform.position.x, pointer.transform.position.y);
        }
    }
    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider")) { 
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItemColliderClose(exPointer.gameObject);
            // Clears the target even if another jewel still overlaps; that jewel's next
            // OnTriggerStay2D sets it again.
            pointer = null;
        }
    }
	public void buttonClick () {
        ShowEffect();
    }

    public void tuto_buttonClick()
    {
        tuto_ShowEffect();
    }

    /// <summary>
    /// Cancel clears the dralelor slot flag and reopens the bottom UI. No skill count changes.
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
    private void ShotRowMissile()
    {
        GameController.action.ShotBike();

    }
  
    void ShowEffect()
    {
        StartCoroutine(ShowEffect_Coroutine());
    }
    void tuto_ShowEffect()
    {
        StartCoroutine(tuto_ShowEffect_Coroutine());
    }
    IEnumerator ShowEffect_Coroutine()
    {

        // With no target the coroutine ends at once and nothing is spent.
        if (pointer != null)
        {
            Timer.timer.state = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            Missile.SetTrigger("Shot");
            // The sound plays 0.2 s after the Shot trigger, and the missile fires 0.8 s after
            // that, so the hit lands about 1 s after the click.
            yield return new WaitForSeconds(0.2f);
            SoundController.Sound.LineAttackFx();
            yield return new WaitForSeconds(0.8f);
            ShotRowMissile();
            parent.SetActive(false);
            // Counts go to one dictionary per mEventType: 0, 1, 4, or any other value. Only mode 0
            // with no dralelor slot saves to PlayerPrefs. A used dralelor slot is only reset and does not
            // touch the stock.
            if (CGamePlayerMgr.GetInst().mEventType == 0)
            {
                if (CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    // The use count goes up and the stock goes down by one, then the whole skill
                    // set is written again to the "skill" PlayerPrefs key.
                    CGamePlayerMgr.GetInst().mDICSkill[2001].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2001].mCount--;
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
                CGamePlayerMgr.GetInst().mDICEventSkill[2001].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2001].mCount--;
            }
            else if (CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2001].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2001].mCount--;
            }
            else
            {
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2001].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2001].mCount--;
            }
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

            // Reports the use with the stage number in front; for example, lv 12 gives "12 Stage".
            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "Row Missile", 1);
        }
    }
    /// <summary>
    /// Runs the same sequence as ShowEffect_Coroutine but leaves Timer and every skill count
    /// untouched and sends no analytics.
    /// </summary>
    IEnumerator tuto_ShowEffect_Coroutine()
    {
        if (pointer != null)
        {
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            Missile.SetTrigger("Shot");
            yield return new WaitForSeconds(0.2f);
            SoundController.Sound.LineAttackFx();
            yield return new WaitForSeconds(0.8f);
            ShotRowMissile();
            parent.SetActive(false);

            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();
        }
    }
}
