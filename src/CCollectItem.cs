/*
 * Plain data record for one collection entry: its id, name, owning character, slot, and skill
 * effect and set ids.
 */
using UnityEngine;
using UnityEngine.UI;

public class CCollectItem
{
    public int mId;
    public string mName;
    public int mCharId;
    public int mSlot;
    public int mSkillEffectId;
    public int mSkillSetId;
}
