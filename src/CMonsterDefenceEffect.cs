/*
 * Monster defence effect that removes its own object 0.4 seconds after Destroy is called.
 */
using UnityEngine;

public class CMonsterDefenceEffect : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(this.gameObject, 0.4f);
    }
}
