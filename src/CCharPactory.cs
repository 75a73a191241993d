/*
 * Builds a character from an id. Ids 1002 through 1010 each map to one prefab in CGamePFDataMgr,
 * which is instantiated. Create then sets up its animator, collider and state handlers. Finally
 * the id, name and skill id are copied from the player's character-info entry stored under the
 * same key.
 */
using UnityEngine;

public class CCharPactory : MonoBehaviour
{
    public CCharPactory()
    {

    }

    /// <summary>
    /// tId is used both to pick the prefab and as the key into mDICCharInfo, e.g. 1004 instantiates
    /// PFCharacter_Bolt and then reads mDICCharInfo[1004].
    /// </summary>
    static public CCharacter CharacterCreate(int tId)
    {
        CCharacter tpCharacter = new CCharacter();

        switch (tId)
        {
            case 1002:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Cro);
                break;

            case 1003:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Hani);
                break;

            case 1004:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Bolt);
                break;

            case 1005:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Magic);
                break;

            case 1006:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Brain);
                break;

            case 1007:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Maru);
                break;

            case 1008:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Navy);
                break;

            case 1009:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Rover);
                break;

            case 1010:
                tpCharacter = Instantiate(CGamePFDataMgr.GetInst().PFCharacter_Gold);
                break;

        }

        // Create has to run before any StartEvent, because it fills the handler table that
        // StartEvent indexes.
        tpCharacter.Create();
        tpCharacter.mId = CGamePlayerMgr.GetInst().mDICCharInfo[tId].id;
        tpCharacter.mName = CGamePlayerMgr.GetInst().mDICCharInfo[tId].name;
        tpCharacter.mSkill_Id = CGamePlayerMgr.GetInst().mDICCharInfo[tId].skill_id;

        return tpCharacter;
    }
}
