/*
 * Base character that holds an animator, a collider and a state, and maps each STATE to a handler
 * that fires the matching animator trigger. Callers set the state with setState, then call
 * StartEvent to run that state's handler. Create must be called first because it builds the
 * handler table. STAND and DIE fire no trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CCharacter : CUnit
{
    /// <summary>
    /// Member order matters: each value's int is the index of its handler in mCharHandlerArray.
    /// </summary>
    public enum STATE
    {
        STAND,
        ATTACK,
        DAMAGE,
        DIE,
        FINISH,
        ESCAPE,
        ESCAPESTAND
    }

    // CCharacter_Body.Attack: 1-3 hit the monster, 4-6 the same attacks tagged DefenceAttack.
    public enum ATTACKNUM { MONSTER1_CRASH = 1, MONSTER2_CRASH, MONSTER3_CRASH, NONMONSTER1_CRASH, NONMONSTER2_CRASH, NONMONSTER3_CRASH }


    public delegate void CharHandler();

    protected Animator mpAniMator;

    public BoxCollider2D mpBoxCollider2D;
    public CCharacter_Body mpCharacter_Body;
    /// <summary>
    /// Read by CCharacter_Body.Attack to choose which attack prefab mode to spawn.
    /// </summary>
    public int AttackNum;

    /// <summary>
    /// Indexed by (int)STATE, e.g. DAMAGE is 2 and runs OnHandler_Damage.
    /// </summary>
    private CharHandler[] mCharHandlerArray = null;
    protected STATE mState;


    public CCharacter()
    {
    }

    public void Create()
    {
        mpAniMator = GetComponentInChildren<Animator>();
        mpBoxCollider2D = GetComponentInChildren<BoxCollider2D>();

        mCharHandlerArray = new CharHandler[7];

        mCharHandlerArray[0x00] = OnHandler_Stand;
        mCharHandlerArray[0x01] = OnHandler_Attack;
        mCharHandlerArray[0x02] = OnHandler_Damage;
        mCharHandlerArray[0x03] = OnHandler_Die;
        mCharHandlerArray[0x04] = OnHandler_Finish;
        mCharHandlerArray[0x05] = OnHandler_Escape;
        mCharHandlerArray[0x06] = OnHandler_Escapestand;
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

    void OnHandler_Die()
    {

    }

    void OnHandler_Finish()
    {
        mpAniMator.SetTrigger("Finish");
    }

    void OnHandler_Escape()
    {
        mpAniMator.SetTrigger("Escape");
    }
    void OnHandler_Escapestand()
    {
        mpAniMator.SetTrigger("EscapeStand");
    }

    public void SetAttackNum(int tNum)
    {
        AttackNum = tNum;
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
        StartCoroutine(CharacterState());
    }

    /// <summary>
    /// The handler runs before the first yield, so the trigger is already set when StartEvent
    /// returns.
    /// </summary>
    IEnumerator CharacterState()
    {
        mCharHandlerArray[(int)mState]();

        yield return null;
    }

    public void SetPos(Vector3 tVec)
    {
        this.gameObject.transform.localPosition = tVec;
    }
}
