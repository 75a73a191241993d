/*
 * Lets obj follow the pointer while it is dragged, for at most brainSkillCooltime seconds per
 * press. When that time runs out during the drag, or the button is released, the overlay is closed
 * through BrainSkillCollider.SkillEnd and GameController.action.BrainSkillShot is called.
 */
using UnityEngine;

public class BrainSkillDrag : MonoBehaviour
{
    public GameObject obj;
    public GameObject Collider;
    public float iDRAGTIME=1f;
    public float dragTime;
    public bool isDrag;

    bool startDrag = false;
    private void Start()
    {
        // Raises the sorting order of the trail on the collider's first child to 3 within its
        // sorting layer.
        Collider.transform.GetChild(0).GetComponent<TrailRenderer>().sortingOrder = 3;
    }
    private void OnMouseDown()
    {
        // The timer restarts from the cooltime on every press.
        dragTime = GameController.action.brainSkillCooltime;

        isDrag = true;

        // startDrag keeps the drag sound to once per drag; it is cleared when the drag ends.
        if (!startDrag)
        {
            SoundController.Sound.BrainDrag();
            startDrag = true;
        }
    }
    private void OnMouseDrag()
    {
        if (isDrag)
        {
            dragTime -= Time.deltaTime;
        }

        // With a cooltime of 1.5 at 60 fps, obj follows the pointer for about 90 frames before the
        // skill ends.
        if (dragTime >= 0)
        {
            obj.transform.position = Input.mousePosition;

            Vector2 vec = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Vector3 tarPos = Camera.main.ScreenToWorldPoint(vec);
            obj.transform.position = tarPos;
        }
        else
        {
            isDrag = false;
            Collider.GetComponent<BrainSkillCollider>().SkillEnd();
            GameController.action.BrainSkillShot();
            startDrag = false;
        }
    }

    /// <summary>
    /// Release always ends the skill and fires, even if time was left.
    /// </summary>
    private void OnMouseUp()
    {
        startDrag = false;
        dragTime = 0;
        isDrag = false;
        Collider.GetComponent<BrainSkillCollider>().SkillEnd();
        GameController.action.BrainSkillShot();
    }
}
