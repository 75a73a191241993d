/*
 * Base for units holding an id, a name and a skill id, which CCharPactory fills from the player's
 * character info.
 */
using UnityEngine;

public class CUnit : MonoBehaviour
{
    public int mId;
    public string mName;
    public int mSkill_Id;
}
