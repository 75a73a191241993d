/*
 * Monster body trigger that reacts to three tags. PlayerAttack, unless the monster is attacking,
 * puts it in DAMAGE, places a hit effect at damagePosition and updates monster HP. DefenceAttack
 * does the same when GameController.action.isRescueEgg is set; otherwise it switches to DEFENCE
 * with a defence effect and sound, and HP is not updated. Char plays the finish effect and
 * destroys the monster. Attack spawns the monster attack effect at mAttackPosition, rotated by the
 * angle from the character to that point.
 */
using UnityEngine;

public class CMonsterBody : MonoBehaviour
{
    public CMonster mpMonster;
    public GameObject damagePosition;   // 이펙트 값

    Transform damagePositionTransform;

    private void Start()
    {
        damagePositionTransform = damagePosition.transform;
        // The tag is set at runtime so CDefenceAttack's Monster check matches this body.
        this.gameObject.tag = "Monster";
    }

    private void OnTriggerEnter2D(Collider2D tCollider)
    {
        if (tCollider.CompareTag("PlayerAttack"))
        {
            // Hits that land while the monster is in ATTACK are ignored entirely.
            if (mpMonster.GetState() != CMonster.STATE.ATTACK)
            {
                mpMonster.setState(CMonster.STATE.DAMAGE);
                mpMonster.StartEvent();
                CMonsterDemageEffect tpDemageEffect = Instantiate(CGamePFDataMgr.GetInst().PFMonsterDemageEffect);
                tpDemageEffect.transform.position = damagePositionTransform.position;
                tpDemageEffect.Destroy();
                
                EffectSpawner.effect.MonsterHPset();
            }
        }

        if (tCollider.CompareTag("DefenceAttack"))
        {
            if (mpMonster.GetState() != CMonster.STATE.ATTACK)
            {
                if (!GameController.action.isRescueEgg)
                {
                    mpMonster.setState(CMonster.STATE.DEFENCE);
                    mpMonster.StartEvent();
                    // The defence effect is not repositioned and stays where the prefab
                    // instantiates.
                    CMonsterDefenceEffect tpDemageEffect = Instantiate(CGamePFDataMgr.GetInst().PFMonsterDefenceEffect);
                    SoundController.Sound.MonsterDefence();
                    tpDemageEffect.Destroy();
                }
                else
                {
                    mpMonster.setState(CMonster.STATE.DAMAGE);
                    mpMonster.StartEvent();
                    CMonsterDemageEffect tpDemageEffect = Instantiate(CGamePFDataMgr.GetInst().PFMonsterDemageEffect);
                    // Unlike the PlayerAttack case, this effect sits at the body's own position,
                    // not at damagePosition.
                    tpDemageEffect.transform.position = transform.position;
                    tpDemageEffect.Destroy();
                    EffectSpawner.effect.MonsterHPset();
                }
            }
        }

        // Checked regardless of state, so touching the character always ends the monster.
        if (tCollider.CompareTag("Char"))
        {
            EffectSpawner.effect.MonsterFinishEffect();
            mpMonster.Destroy();
        }
    }

    public void Attack()
    {
        CMonsterAttack tAttackParticle = Instantiate(CGamePFDataMgr.GetInst().PFMonsterAttack);
        // With isSlash set, child 0 is shown and child 1 hidden; otherwise both keep their prefab
        // state.
        if(mpMonster.isSlash)
        {
            GameObject tNor = tAttackParticle.transform.GetChild(0).gameObject;
            GameObject tSpe = tAttackParticle.transform.GetChild(1).gameObject;

            tNor.SetActive(true);
            tSpe.SetActive(false);

            EffectCamera.effectcamera.PreSlash();
        }

        SoundController.Sound.MonsterAttackFx();
        tAttackParticle.transform.position = mpMonster.mAttackPosition;
        // Rotate adds to the prefab's rotation about z rather than replacing it.
        tAttackParticle.transform.Rotate(new Vector3(0, 0, GetAngle(EffectSpawner.effect.mpCharacter.transform.position, tAttackParticle.transform.position)));
    }

    /// <summary>
    /// Angle in degrees of vEnd minus vStart, measured from +x in the range -180 to 180; e.g. start
    /// (0,0) and end (0,1) give 90, end (-1,0) gives 180.
    /// </summary>
    public float GetAngle(Vector3 vStart, Vector3 vEnd)
    {
        Vector3 v = vEnd - vStart;

        return Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
