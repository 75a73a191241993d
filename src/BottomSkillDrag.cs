/*
 * Makes obj follow the pointer while this object is dragged, turning the mouse's screen position
 * into a world point through the main camera.
 */
using UnityEngine;

public class BottomSkillDrag : MonoBehaviour
{
    public GameObject obj;

    private void OnMouseDrag()
    {
        obj.transform.position = Input.mousePosition;

        Vector3 vec = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 tarPos = Camera.main.ScreenToWorldPoint(vec);
        obj.transform.position = tarPos;
    }
}
