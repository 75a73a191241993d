/*
 * Targeting overlay for the brain skill. On each physics step that its trigger overlaps a jewel's
 * SkillCollider child, that jewel becomes the target and goes to BrainSkillDrawing. Cancel resets
 * the slot flag and closes the overlay. SkillEnd, called by BrainSkillDrag when a drag ends, locks
 * the bottom skills and hides the overlay.
 */
using UnityEngine;

public class BrainSkillCollider : MonoBehaviour
{
    public JewelObj pointer;
    public GameObject parent;

    private void Start()
    {
        GameController.action.useItem = true;
    }
    private void OnTriggerStay2D(Collider2D c)
    {
        if (c.CompareTag("SkillCollider"))
        {
            // The JewelObj sits on the SkillCollider's parent.
            pointer = c.gameObject.transform.parent.GetComponent<JewelObj>();
            GameController.action.BrainSkillDrawing(pointer.gameObject);
        }
    }
    public void buttonClick_Cancel()
    {
        CGamePlayerMgr.GetInst().mIsDralelorSkillSlot = 0;      // 초코로딩에서 사용하는 부분 초기화
        GameController.action.magicTESTeffectREfalse();
        pointer = null;

        parent.SetActive(false);
        GameController.action.mpScenePlayScene_UI.mpPlayScene_UI_BottomMold.Open(); // 아이템 버튼이 나오도록 하기 위해
        GameController.action.isSkillControll = false;

    }

    public void SkillEnd()
    {
        EffectSpawner.effect.bottomskillLock();
        parent.SetActive(false);
    }
}
