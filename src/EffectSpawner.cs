using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score, the mission gauges, the skill aim panels and the board effects of the play scene.
/// Gauges by mission: 0 CageHp fills toward hp_time; 1 MonsterHp shows the obstacle cells left;
/// 2 MonsterHp the eggs left; 3 CageHp fills toward hp_block; 4 CageHp is the boss gauge, emptied
/// by SpBossHpSet. Timer reads them to see when the mission is done.
/// </summary>
public class EffectSpawner : MonoBehaviour
{
    public static EffectSpawner effect;

    public bool isGameSet;
    public bool isMegaStage;

    #region 미션 게이지
    public Slider CageHp;
    public Text CageHp_Text;
    public Slider escapeBattery;
    public Slider MonsterHp;
    public Text MonsterHp_Text;

    public CMonster MonsterClone;
    public CCharacter mpCharacter;
    public GameObject[] AttackParticle;
    public GameObject[] MegaMonsterSet;
    #endregion

    #region 점수
    public Animator Score;
    public Text ScoreText;

    // 색별 점수 보너스 (캐릭터 효과), 색 0~5
    public float bonus1002;
    public float bonus1003;
    public float bonus1004;
    public float bonus1005;
    public float bonus1006;
    public float bonus1007;

    // 블록 하나의 점수
    const int BLOCK_SCORE = 100;
    #endregion

    #region 쿠폰
    public int CroCount;
    public float ChickenIValue;
    public int ChickenILimit;
    int roundChickenCount;
    #endregion

    #region 스킬
    public GameObject rowMissileItem;
    public GameObject colMissileItem;
    public GameObject boombitem;
    public GameObject CroItem;
    public GameObject BoltItem;
    public GameObject GoldItem;
    public GameObject sameblockItem;
    public GameObject BrainItem;
    public GameObject skillAnimation;
    public GameObject bottomSkillLock;
    #endregion

    #region 효과
    public GameObject crashEffect;
    public GameObject gravityEffect;
    public GameObject damageEffect;
    public GameObject monsterFinishEffect;
    #endregion

    void Awake()
    {
        effect = this;
    }

    // 캐릭터와 몬스터의 상태 처리기 준비 (공격, 피격 애니메이션)
    void Start()
    {
        mpCharacter.Create();
        MonsterClone.Create();
    }

    #region 미션 게이지
    /// <summary>
    /// Escape gauge (mission 0): amount more.
    /// </summary>
    public void CageHpSet(int amount)
    {
        CageHp.value = CageHp.value + amount;
        escapeBattery.value = CageHp.value;
        CageHp_Text.text = ((int)CageHp.value).ToString();
    }

    /// <summary>
    /// Target-block gauge (mission 3): the blocks taken so far of hp_block.
    /// </summary>
    public void CageHpSet()
    {
        GameController gc = GameController.action;
        if (gc.missionType != (int)MissionType.BLOCK_MISSION)
            return;
        CageHp.value = CageHp.maxValue - gc.hp_block;
        CageHp_Text.text = gc.hp_block.ToString();
    }

    /// <summary>
    /// Obstacle cells (mission 1) or eggs (mission 2) left.
    /// </summary>
    public void MonsterHPset()
    {
        GameController gc = GameController.action;
        int left;
        if (gc.missionType == 1)
            left = gc.CellNotEmpty;
        else if (gc.missionType == 2)
            left = gc.hp_egg;
        else
            return;
        MonsterHp.value = left;
        MonsterHp_Text.text = left.ToString();
    }

    /// <summary>
    /// Boss gauge (mission 4): dmg less.
    /// </summary>
    public void SpBossHpSet(int dmg)
    {
        CageHp.value = CageHp.value - dmg;
        escapeBattery.value = CageHp.value;
        CageHp_Text.text = ((int)CageHp.value).ToString();
    }

    public void MonsterFinishEffect()
    {
        Play(monsterFinishEffect, transform.position);
    }

    public void BattleEnemyAttack()
    {
        Play(damageEffect, mpCharacter.transform.position);
    }

    public void Net_DamageEffect()
    {
        SoundController.Sound.Battle_myDamageFx();
    }
    #endregion

    #region 메가 스테이지
    public void MegaStageUISetting()
    {
        isMegaStage = true;
        SetMegaStageMonsterSet(-1);
    }

    /// <summary>
    /// Bars of the next mega area, as GameController.Start sets them for the first.
    /// </summary>
    public void ResetMegaStageHp(int missionType)
    {
        GameController gc = GameController.action;
        switch (missionType)
        {
            case 0:
                CageHp.maxValue = gc.hp_time;
                CageHp.value = 0;
                escapeBattery.maxValue = gc.hp_time;
                escapeBattery.value = 0;
                break;
            case 1:
                MonsterHp.maxValue = gc.CellNotEmpty;
                MonsterHp.value = gc.CellNotEmpty;
                break;
            case 2:
                MonsterHp.maxValue = gc.hp_egg;
                MonsterHp.value = gc.hp_egg;
                break;
            case 3:
                CageHp.maxValue = gc.hp_block;
                CageHp.value = 0;
                break;
            case 4:
                CageHp.maxValue = gc.hp_time;
                CageHp.value = gc.hp_time;
                escapeBattery.maxValue = gc.hp_time;
                escapeBattery.value = gc.hp_time;
                break;
        }
        CageHp_Text.text = ((int)CageHp.value).ToString();
    }

    public void SetMegaStageMonsterSet(int index)
    {
        for (int i = 0; i < MegaMonsterSet.Length; i++)
            MegaMonsterSet[i].SetActive(i == index);
    }
    #endregion

    #region 점수
    public void ComBoInc(int amount)
    {
        AddScore(amount * 10);
    }

    public void SetScore(float score)
    {
        ScoreText.text = ((int)score).ToString();
    }

    /// <summary>
    /// A plain piece of colour 0-5 taken off the board, with the colour's bonus.
    /// </summary>
    internal void AddBlockScore(int colour)
    {
        float[] bonus = { bonus1002, bonus1003, bonus1004, bonus1005, bonus1006, bonus1007 };
        AddScore(BLOCK_SCORE * (1 + bonus[colour]));
    }

    void AddScore(float amount)
    {
        CGamePlayerMgr.GetInst().mGameScore += amount;
        SetScore(CGamePlayerMgr.GetInst().mGameScore);
    }
    #endregion

    #region 쿠폰
    public int GetRoundChickencount()
    {
        return roundChickenCount;
    }

    public void initChickencount()
    {
        roundChickenCount = 0;
    }

    internal void AddChicken()
    {
        roundChickenCount++;
    }
    #endregion

    #region 블록 모양
    public void ThunderRow(GameObject jewel, int power)
    {
        SetLook(jewel, (int)JewelObj.JewelType.GAMESET);
    }

    public void MakeRainBowBlock(GameObject jewel)
    {
        SetLook(jewel, (int)JewelObj.JewelType.RAINBOW);
    }

    public void MakeSpHelperBlock(GameObject jewel, int power)
    {
        SetLook(jewel, (int)JewelObj.JewelType.SPHELPERBLOCK);
    }

    public void CouponBlock(GameObject jewel)
    {
        Play(crashEffect, jewel.transform.position);
    }

    public void GravityBlock(GameObject jewel)
    {
        Play(gravityEffect, jewel.transform.position);
    }

    void SetLook(GameObject jewel, int type)
    {
        jewel.GetComponent<JewelObj>().render.sprite = JewelSpawner.spawn.JewelSprite[type];
    }
    #endregion

    #region 효과
    public void glass()
    {
        Play(crashEffect, transform.position);
    }

    public void Thunder(Vector3 pos)
    {
        Play(crashEffect, pos);
    }

    public void MGE(Vector3 from, Vector3 to)
    {
        Play(crashEffect, to);
    }

    public void Rainbow_DestroyObstacle(Vector3 from, Vector3 to)
    {
        Play(crashEffect, to);
    }

    public void SetRainbowDestroyEffect(Vector3 pos)
    {
        Play(crashEffect, pos);
    }

    /// <summary>
    /// Gravity arrow of flow 1-4 (1 down, 2 up, 3 left, 4 right).
    /// </summary>
    public void ChangeGravity(int flow)
    {
        gravityEffect.transform.rotation = Quaternion.Euler(0, 0, (flow == 1 ? 0 : flow == 2 ? 180 : flow == 3 ? 270 : 90));
        gravityEffect.SetActive(false);
        gravityEffect.SetActive(true);
    }

    // 효과 하나를 pos에 잠깐 보인다.
    void Play(GameObject prefab, Vector3 pos)
    {
        GameObject go = Instantiate<GameObject>(prefab, transform);
        go.transform.position = pos;
        go.SetActive(true);
        Destroy(go, 0.5f);
    }
    #endregion

    #region 스킬
    // 조준 패널을 연다. 지난 발사가 꺼 둔 손잡이(패널의 BoxCollider2D)를 다시 켠다.
    void OpenAim(GameObject panel)
    {
        panel.SetActive(true);
        panel.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void rowMissileItemUse()
    {
        OpenAim(rowMissileItem);
    }

    public void colMissileItemUse()
    {
        OpenAim(colMissileItem);
    }

    public void BoombItemUse()
    {
        OpenAim(boombitem);
    }

    public void CroSkillUse()
    {
        OpenAim(CroItem);
    }

    public void BoltSkillUse()
    {
        OpenAim(BoltItem);
    }

    public void GoldSkillUse()
    {
        OpenAim(GoldItem);
    }

    public void SameBlockItemUse()
    {
        OpenAim(sameblockItem);
    }

    public void BrainSkillUse()
    {
        OpenAim(BrainItem);
    }

    /// <summary>
    /// After a chain the Cro aim is not open any more.
    /// </summary>
    public void CroSkill_False()
    {
        CroItem.SetActive(false);
    }

    public void SameBlockHide()
    {
        sameblockItem.SetActive(false);
    }

    public void SetBrainSkillEffect_Dralelor()
    {
        SkillAnimationPlay((int)ConstStringKey.enSkillId.SKILL_ID_BRAIN);
    }

    public void SkillAnimationPlay(int skillId)
    {
        skillAnimation.SetActive(false);
        skillAnimation.SetActive(true);
    }

    public void bottomskillLock()
    {
        bottomSkillLock.SetActive(true);
    }

    public void bottomskillLockoff()
    {
        bottomSkillLock.SetActive(false);
    }
    #endregion
}
