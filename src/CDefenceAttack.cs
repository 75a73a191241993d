/*
 * Attack effect with three stages: Attack1 shows only element 0, Attack2 shows 0 and 1, and
 * Attack3 shows all three. It destroys itself at once when it touches an object tagged Monster.
 */
using UnityEngine;

public class CDefenceAttack : MonoBehaviour
{
    public GameObject[] mpAttackArray;

    public void Destroy()
    {
        Destroy(this.gameObject);
    }

    public void Attack1()
    {
        mpAttackArray[1].SetActive(false);
        mpAttackArray[2].SetActive(false);
        mpAttackArray[0].SetActive(true);
    }

    public void Attack2()
    {
        mpAttackArray[2].SetActive(false);
        mpAttackArray[0].SetActive(true);
        mpAttackArray[1].SetActive(true);
    }

    public void Attack3()
    {
        mpAttackArray[0].SetActive(true);
        mpAttackArray[1].SetActive(true);
        mpAttackArray[2].SetActive(true);
    }

    /// <summary>
    /// CMonsterBody gives itself the Monster tag in Start, so touching a monster body removes this
    /// object.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D tCollider)
    {
        if(tCollider.CompareTag("Monster"))
        {
            Destroy();
        }
    }
}
