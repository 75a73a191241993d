/// <summary>
/// Server ids of the skills and characters: keys of CGamePlayerMgr.mDICSkill and mDICCharInfo.
/// </summary>
public class ConstStringKey
{
    /// <summary>
    /// Skill ids run from 2001 to 2013 without gaps. They are dictionary keys, so changing a value
    /// breaks lookups.
    /// </summary>
    public enum enSkillId
    {
        SKILL_ID_WIDHMISSILE = 2001,
        SKILL_ID_HEIGHTMISSILE = 2002,
        SKILL_ID_GRAVITY = 2003,
        SKILL_ID_BOMBITEM = 2004,
        SKILL_ID_CROSKILL = 2005,
        SKILL_ID_COOKIE = 2006,
        SKILL_ID_BOLT = 2007,
        SKILL_ID_SAMEBLOCK = 2008,
        /// <summary>
        /// EffectSpawner.SetBrainSkillEffect_Dralelor passes this value, cast to int, to
        /// SkillAnimationPlay.
        /// </summary>
        SKILL_ID_BRAIN = 2009,
        SKILL_ID_CHICKEN = 2010,
        SKILL_ID_LOVE = 2011,
        SKILL_ID_VILLAN = 2012,
        SKILL_ID_GOLD_COIN = 2013
    }

    /// <summary>
    /// Character ids run from 1002 to 1010 and are keys of the character dictionary.
    /// </summary>
    public enum enCharId
    {
        ID_HANI = 1002,
        ID_CHRISTINE = 1003,
        ID_COOKIE = 1004,
        ID_RUFI = 1005,
        ID_MIMI = 1006,
        ID_MARU = 1007,
        ID_NAVY = 1008,
        ID_ROVER = 1009,
        ID_GOLD = 1010
    }
}
