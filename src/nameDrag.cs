/*
 * While the mouse drags this collider, moves obj to the cursor's world position at z 0.
 * MissileImage keeps its x and takes that y.
 */
using UnityEngine;

public class nameDrag : MonoBehaviour
{
    public GameObject obj;
    public GameObject MissileImage;

    void OnMouseDrag()
    {
        obj.transform.position = Input.mousePosition;
        var mPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        var worldPos = Camera.main.ScreenToWorldPoint(mPos);
        worldPos = new Vector3(worldPos.x, worldPos.y, 0);
        obj.transform.position = worldPos;

        MissileImage.transform.position = new Vector3(MissileImage.transform.position.x, worldPos.y, 0);
    }
}
