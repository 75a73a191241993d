/*
 * Character hit effect that removes its own object one second after Destroy is called.
 */
using UnityEngine;

public class CCharacterDemageEffect : MonoBehaviour
{
    public void Destroy()
    {
        Destroy(this.gameObject, 1f);
    }
}
