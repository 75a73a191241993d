/*
 * Attack effect with two modes. Each mode toggles children in mpAttackArray, plays an attack sound
 * and schedules the object's destruction one second later.
 */
using UnityEngine;

public class CCharacterAttack : MonoBehaviour
{
    public GameObject[] mpAttackArray;

    public void Destroy()
    {
        Destroy(this.gameObject,1f);
    }

    /// <summary>
    /// Shows elements 0 and 2 and hides 1.
    /// </summary>
    public void Attack_Basic()
    {
        SoundController.Sound.CharacterAttack_Standard();
        mpAttackArray[0].SetActive(true);
        mpAttackArray[1].SetActive(false);
        mpAttackArray[2].SetActive(true);
        Destroy();
    }
    /// <summary>
    /// Shows element 1 and hides 0; element 2 keeps the state it had in the prefab.
    /// </summary>
    public void Attack_Special()
    {
        SoundController.Sound.CharacterAttack_Special();
        mpAttackArray[0].SetActive(false);
        mpAttackArray[1].SetActive(true);
        Destroy();
    }
}
