/*
 * While dragged, spins the object about world up by horizontal mouse movement.
 */
using UnityEngine;

public class testDrag : MonoBehaviour
{
    float rotSpeed = 10.0f;
    private void OnMouseDrag()
    {
        float a = Input.GetAxis("Mouse X") * rotSpeed * Mathf.Deg2Rad;

        transform.RotateAround(Vector3.up, -a);

    }
}
