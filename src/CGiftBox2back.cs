/*
 * Spins the object around its Z axis by 0.3 degrees per frame, forward when mtype is 0 and
 * backward otherwise, and resets the angle after a full turn.
 */
using UnityEngine;

public class CGiftBox2back : MonoBehaviour
{
    float angle = 0;
    public int mtype = 0;

    void Update()
    {
        if (mtype == 0)
        {
            if (angle >= 360f)
            {
                angle = 0f;
            }
            angle += 0.3f;
        }
        else
        {
            if (angle <= -360f)
            {
                angle = 0f;
            }
            angle -= 0.3f;
        }
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
