using UnityEngine;

/// <summary>
/// Data for one skill. The _dralelor texts replace the plain ones for ids above 2004 when the owning
/// character has more than 3 slots.
/// </summary>
public class CSkill
{
    public int mId;
    public string mName;
    public string mName_dralelor;
    public int mCount;
    public int mCharacterId;
    public string mDescription;
    public string mDescription_dralelor;
    public int mPrice;
    public int mPayType;
    public int mUseCount;
}
