/*
 * Monster base using the same state-handler pattern as CCharacter. setState and then StartEvent
 * runs the handler for the current state, firing the Attack, Damage or Finish trigger; STAND, DIE
 * and DEFENCE fire nothing. Create must run first to fill the table. Destroy removes the body at
 * once and the monster object after 0.6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CMonster : MonoBehaviour
{
    public enum STATE
    {
        STAND,
        ATTACK,
        DAMAGE,
        DIE,
        FINISH,
        DEFENCE
    }

    public delegate void monsterHandler();

    protected Animator mpAniMator;

    public BoxCollider2D mpBoxCollider2D;
    public CMonsterBody mpMonsterBody;
    /// <summary>
    /// Where CMonsterBody.Attack places the attack effect.
    /// </summary>
    public Vector3 mAttackPosition;

    /// <summary>
    /// Indexed by (int)STATE, e.g. DEFENCE is 5 and runs OnHnadler_Defence.
    /// </summary>
    private monsterHandler[] mMonsterHandlerArray = null;
    /// <summary>
    /// When set, CMonsterBody.Attack shows the first child of the attack effect, hides the second
    /// and calls PreSlash.
    /// </summary>
    public bool isSlash=false;
    protected STATE mState;

    public void Create()
    {
        mpAniMator = GetComponentInChildren<Animator>();

        mMonsterHandlerArray = new monsterHandler[7];

        mMonsterHandlerArray[0x00] = OnHandler_Stand;
        mMonsterHandlerArray[0x01] = OnHandler_Attack;
        mMonsterHandlerArray[0x02] = OnHandler_Damage;
        mMonsterHandlerArray[0x03] = OnHandler_Die;
        mMonsterHandlerArray[0x04] = OnHandler_Finish;
        mMonsterHandlerArray[0x05] = OnHnadler_Defence;
    }

    void OnHandler_Stand()
    {
    }

    void OnHandler_Attack()
    {
        mpAniMator.SetTrigger("Attack");
    }

    void OnHandler_Damage()
    {
        mpAniMator.SetTrigger("Damage");
    }

    void OnHnadler_Defence()
    {

    }

    void OnHandler_Die()
    {
    }

    void OnHandler_Finish()
    {
        Debug.Log("피니쉬트리거");
        mpAniMator.SetTrigger("Finish");

    }

    public void setState(STATE tState)
    {
        mState = tState;
    }

    public STATE GetState()
    {
        return mState;
    }

    public void StartEvent()
    {
        StartCoroutine(MonsterState());
    }

    IEnumerator MonsterState()
    {
        mMonsterHandlerArray[(int)mState]();

        yield return null;
    }

    public void Destroy()
    {
        mpMonsterBody.Destroy();
        Destroy(this.gameObject, 0.6f);
    }
}
