/*
 * Body trigger for the Cro character. It follows the same damage flow as CCharacter_Body, but sets
 * DAMAGE and starts the animation before showing the moving text. It logs the state and places the
 * hit effect exactly at the body. Attack first spawns AttackParticle[0] at the character and
 * destroys it after 1.5 s, then spawns the attack prefab; each of the three handled AttackNum
 * values uses Attack_Basic.
 */
using UnityEngine;

public class CCharacter_CroBody : MonoBehaviour
{
    public CCharacter_Cro mpCharacter_Cro;

    private void OnTriggerEnter2D(Collider2D tCollider)
    {

        if (tCollider.CompareTag("test"))
        {
            if (mpCharacter_Cro.GetState() != CCharacter.STATE.ATTACK)
            {
                // Logs the state before it is replaced with DAMAGE.
                Debug.Log(mpCharacter_Cro.GetState());
                mpCharacter_Cro.setState(CCharacter.STATE.DAMAGE);
                mpCharacter_Cro.StartEvent();
                Timer.timer.MovingTextShowUp((int)Timer.timer.GameTime);
                DamageEventOn();
              
            }
        }
    }

    public void DamageEventOn()
    {
        CCharacterDemageEffect tpDemageEffect = Instantiate(CGamePFDataMgr.GetInst().PFCharacterDemageEffect);
        tpDemageEffect.transform.position = this.transform.position;
        tpDemageEffect.Destroy(); 
    }

    public void DamageEventOff()
    {

    }

    public void Attack()
    {
        GameObject tParticle = Instantiate(EffectSpawner.effect.AttackParticle[0], mpCharacter_Cro.transform.position, Quaternion.identity);
        Destroy(tParticle, 1.5f);

        CCharacterAttack tAttackParticle = null;
        // Only 1 to 3 are handled; other values leave just the particle from above.
        switch (mpCharacter_Cro.AttackNum)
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
                tAttackParticle.Attack_Basic();
                break;
        }
    }
}
