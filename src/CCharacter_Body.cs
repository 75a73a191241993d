/*
 * Character body trigger. Contact with an object tagged "test" shows moving text for the current
 * game time. Unless the character is attacking, that contact also switches it to DAMAGE, plays
 * that animation and spawns a hit effect. Attack spawns the attack prefab chosen by AttackNum: 1
 * and 2 are basic, 3 is special, and 4 to 6 repeat these with the first child tagged
 * DefenceAttack, which CMonsterBody handles apart from ordinary hits. SetStand returns the
 * character to STAND at x 4.2.
 */
using UnityEngine;

public class CCharacter_Body : MonoBehaviour
{
    public CCharacter mpCharacter;

    private void OnTriggerEnter2D(Collider2D tCollider)
     {
        // The moving text appears on every contact, even during an attack; only the damage
        // reaction is skipped then.
        if(tCollider.CompareTag("test"))
        {
            Timer.timer.MovingTextShowUp((int)Timer.timer.GameTime);
            if (mpCharacter.GetState() != CCharacter.STATE.ATTACK)
            {
                mpCharacter.setState(CCharacter.STATE.DAMAGE);
                mpCharacter.StartEvent();
                DamageEventOn();
            }
         }
     }

    public void DamageEventOn()
    {
        CCharacterDemageEffect tpDemageEffect = Instantiate(CGamePFDataMgr.GetInst().PFCharacterDemageEffect);
        // z is set 0.1 below the body's z.
        tpDemageEffect.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z-0.1f);
        tpDemageEffect.Destroy();
    }

    public void DamageEventOff()
    {
    }

    public void Attack()
    {
        CCharacterAttack tAttackParticle = null;
        CDefenceAttack tpDefAttack = null;
        
        // Values outside 1 to 6 spawn nothing, but isRescueEgg is still cleared.
        switch (mpCharacter.AttackNum)
        {
            case 1:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                tAttackParticle.Attack_Basic();
                break;
            case 2:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                tAttackParticle.Attack_Basic();
                break;
            case 3:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                tAttackParticle.Attack_Special();
                break;
            case 4:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                // With this tag, CMonsterBody chooses between defence and damage by checking
                // isRescueEgg.
                tAttackParticle.transform.GetChild(0).tag = "DefenceAttack";
                tAttackParticle.Attack_Basic();
                break;
            case 5:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                tAttackParticle.transform.GetChild(0).tag = "DefenceAttack";
                tAttackParticle.Attack_Basic();
                break;
            case 6:
                tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro_Attack);
                tAttackParticle.transform.GetChild(0).tag = "DefenceAttack";
                tAttackParticle.Attack_Special();
                break;
        }
        // Cleared after every Attack call, whatever AttackNum was.
        GameController.action.isRescueEgg = false;
    }

    public void SetStand()
    {
        mpCharacter.setState(CCharacter.STATE.STAND);
        // Pins x to 4.2 in world space and keeps the current y.
        transform.position = new Vector2(4.2f, transform.position.y);
        mpCharacter.StartEvent();
    }
}
