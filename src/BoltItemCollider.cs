/*
 * Targeting piece for the bolt skill. It spins at speed degrees per second and tracks the jewel
 * under its SkillCollider trigger, the same way the row-missile piece does. On confirm it plays a
 * timed sequence and then calls GameController.ShotBolt. During the sequence the spin stops, the
 * ok and cancel buttons are locked and the piece's collider is off; afterwards one use of skill
 * 2007 is taken from the stock for the current event mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class BoltItemCollider : MonoBehaviour {
    bool useItem;
	public JewelObj pointer;
	JewelObj exPointer;
    public GameObject parent;
    public GameObject parent0;
    /// <summary>
    /// Degrees per second around z, scaled by Time.deltaTime in Update. A value of 0 freezes the
    /// piece while the effect plays, and 60 is restored after a shot or a cancel.
    /// </summary>
    public float speed;
    public GameObject EffectAni;
    public GameObject thunderEffect;
    public Button ok, cancel;
    int a;
    Vector3 roc;
    void Start()
    {
        GameController.action.useItem = true;
    }
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, Time.deltaTime * speed));
    }
    void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // Tracks the target on every physics step, like the row-missile piece, but moves
            // nothing to the jewel's row.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItem(pointer.gameObject);
        }
    }
    void OnTriggerExit2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            exPointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.colMissileItemColliderClose(exPointer.gameObject);
            pointer = null;
        }
    }
    public void buttonClick()
    {
        ShowEffect();
    }

    public void buttonClick_Cancel()
    {
        CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
        GameController.action.magicTESTeffectREfalse();
        pointer = null;
        // Puts the spin back to 60, the same value ShotBike restores.
        speed = 60;
        parent.SetActive(false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
        GameController.action.isSkillControll = false;
    }
    void ShotBike()
    {
        GameController.action.ShotBolt();
        speed = 60;
        parent.SetActive(false);
        // Shows again the first grandchild of parent0, which the coroutine hid before the thunder
        // effect.
        parent0.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }
    void ShowEffect()
    {
        StartCoroutine(ShowEffect_Coroutine());
    }
    IEnumerator ShowEffect_Coroutine()
    {
        // With no target, control skips straight to turning the timer back on.
        if (pointer != null)
        {
            Timer.timer.state = false;
            ok.interactable = false;
            cancel.interactable = false;
            parent.GetComponent<BoxCollider2D>().enabled = false;
            EffectSpawner.effect.bottomskillLock();
            speed = 0;
            EffectAni.SetActive(true);
            // EffectAni runs for 1.3 s, a 0.02 s gap follows, then thunder runs for 1.24 s: about
            // 2.56 s from the click to ShotBike.
            yield return new WaitForSeconds(1.3f);
            parent0.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.02f);
            SoundController.Sound.BoltSkillAni();
            thunderEffect.SetActive(true);
            thunderEffect.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(1.24f);
            ShotBike();
            thunderEffect.SetActive(false);
            thunderEffect.GetComponent<Animator>().enabled = false;
            // The buttons unlock only after ShotBike has run.
            ok.interactable = true;
            cancel.interactable = true;
            // Same counting per mode as the row missile, with key 2007. Only mode 0 without a dralelor
            // slot saves to PlayerPrefs.
            if(CGamePlayerMgr.GetInst().mEventType == 0)
            {
                if(CGamePlayerMgr.GetInst().mIsDralelorSkillSlot == 0)
                {
                    CGamePlayerMgr.GetInst().mDICSkill[2007].mUseCount++;
                    CGamePlayerMgr.GetInst().mDICSkill[2007].mCount--;
                    PlayerPrefs.SetString("skill", CGamePlayerMgr.GetInst().SkillToString());
                }
                else
                {
                    CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;
                    GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.mpSkill_InGame_Dralelor.SetSkillOff();
                }
            }
            else if(CGamePlayerMgr.GetInst().mEventType == 1)
            {
                CGamePlayerMgr.GetInst().mDICEventSkill[2007].mUseCount++;
                CGamePlayerMgr.GetInst().mDICEventSkill[2007].mCount--;
            }
            else if(CGamePlayerMgr.GetInst().mEventType == 4)
            {
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2007].mUseCount++;
                CGamePlayerMgr.GetInst().mDICMegaStageSkill[2007].mCount--;
            }
            else
            {
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2007].mUseCount++;
                CGamePlayerMgr.GetInst().mDICBattleEventSkill[2007].mCount--;
            }
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open();
            GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.mpPlayScene_UI_Bottom.RefreshSkillCount();

            // Sends the stage number in front, for example "12 Stage", with the label "BoltSkill".
            SA.Analytics.Google.Manager.Client.SendEventHit(GameController.action.lv + " Stage", "Skill", "BoltSkill", 1);
        }
        // Runs whether or not a shot happened, so the timer is turned back on in both cases.
        Timer.timer.state = true;
        yield return null;
    }

}
