/*
 * Monster hit effect that removes its own object 0.6 seconds after Destroy is called.
 */
using UnityEngine;

public class CMonsterDemageEffect : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(this.gameObject, 0.6f);
    }

}
