/*
 * Lazily created singleton that holds references to prefab components loaded from Resources under
 * "Prefabs/". Create loads the shared UI panels, list items and effects in one pass.
 * CreateCharacter loads a single attack prefab, chosen by a numeric character id, into one field.
 * A field stays null until the method that loads it has run, and Resources.Load also yields null
 * when the path is absent or the prefab lacks the requested component. Code that instantiates
 * these references therefore needs Create (or CreateCharacter) to have been called first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;
using SimpleJSON.MiniGames;

public class CGamePFDataMgr {



	/// <summary>
	/// The one shared instance; it is created by the first GetInst call and reused afterwards.
	/// </summary>
	private static CGamePFDataMgr mpInstance;

	public CPatchContent		        PFPatchContent;
	public CEventContent		        PFEventContent;
	public CDailyMissionContent		    PFDailyMissionContent;
	public CEventMissionContent		    PFEventMissionContent;
	public CDay							PFDailyCheckContent;
	public CItemPercent					PFItemPercent;
	public CServerLoadingMold			PFServerLoadingMold;
	public CErrorMsgMold				PFErrorMsgMold;

	public CCharacter					PFCharacter_Cro;
	public CCharacter					PFCharacter_Angel;
	public CCharacter					PFCharacter_Bolt;
	public CCharacter					PFCharacter_Hani;
	public CCharacter					PFCharacter_Magic;
	public CCharacter					PFCharacter_Brain;
	public CCharacter					PFCharacter_Maru;
	public CCharacter					PFCharacter_Navy;
	public CCharacter					PFCharacter_Rover;
	public CCharacter					PFCharacter_Gold;
	public CAdvertisingBtn 				PFAdvertisingBtn;
	public CSkillInvenItem              PFSkillInvenItem;
	public CDisPlayText					PFDisPlayText;
	public PrizeWheel_Reward			PFElement_0;
	public PrizeWheel_Reward			PFElement_1;

	public CCharacterDemageEffect		PFCharacterDemageEffect;
	public CUserPanel					PFUserPanel;
	public CFBUserPanel					PFFBUserPanel;
	public CInviteRankUSer				PFRankUserPanel;
	public CFBGiftPanel					PFFBGiftPanel;
	public CDayItemGetMold				PFDayItemGetMold;

	public CCharacterAttack				PFCharacter_Cro_Attack;

	public CMonsterAttack				PFMonsterAttack;
	public CMonsterDemageEffect			PFMonsterDemageEffect;
	public CMonsterDefenceEffect        PFMonsterDefenceEffect;

    public CPFWinList					PFWinList;
	public CPFWinListMy					PFWinListMy;
    public CPFServerLoadingErrorMold    PFServerLoadingErrorMold;
    public CPFStageRank PFStageRank;
    public CamountPanel PFamountPanel;
    public CEventPopupPanel PFEventPopupPanel;
    public CPFfriendItem PFfriendItem; 
    public CPFrequestItem PFrequestItem;
    public CPFfindFriendItem PFfindFriendItem;
    public PFMegaRankItem mPFMegaRankItem;
  

	/// <summary>
	/// Private so that instances come only from GetInst; nulling the static field here is
	/// overwritten at once when GetInst stores the new object.
	/// </summary>
	private CGamePFDataMgr()
	{
			mpInstance = null;
	}

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static CGamePFDataMgr GetInst()
	{
		if (mpInstance == null)
		{
			mpInstance = new CGamePFDataMgr();
		}

		return mpInstance;
	}

	/// <summary>
	/// Assigns each shared prefab field from its Resources path; calling it again reloads and
	/// reassigns the same references rather than adding anything.
	/// </summary>
	public void Create()
	{
        PFamountPanel = Resources.Load<CamountPanel>("Prefabs/PFamountPanel");

        PFEventContent = Resources.Load<CEventContent>("Prefabs/PFEventContent");
        PFPatchContent = Resources.Load<CPatchContent>("Prefabs/PFPatchContent");
		PFDailyMissionContent	= Resources.Load<CDailyMissionContent>("Prefabs/PFdailyMissionContent");
		PFEventMissionContent   = Resources.Load<CEventMissionContent>("Prefabs/PFEventMissionContent");
        PFDailyCheckContent		= Resources.Load<CDay>("Prefabs/PFDailyCheckContent");
        PFServerLoadingMold		= Resources.Load<CServerLoadingMold>("Prefabs/PFServerLoadingMold");
		PFErrorMsgMold			= Resources.Load<CErrorMsgMold>("Prefabs/PFErrorMsgMold");
	



		PFCharacterDemageEffect = Resources.Load<CCharacterDemageEffect>("Prefabs/PFCharacterDemageEffect");
		PFAdvertisingBtn		= Resources.Load<CAdvertisingBtn>("Prefabs/PFAdvertisingBtn");
	

		PFMonsterAttack			= Resources.Load<CMonsterAttack>("Prefabs/PFMonsterAttack");
		PFMonsterDemageEffect	= Resources.Load<CMonsterDemageEffect>("Prefabs/PFMonsterDemageEffect");
        PFSkillInvenItem        = Resources.Load<CSkillInvenItem>("Prefabs/PFSkillInvenItem");
        PFMonsterDefenceEffect  = Resources.Load<CMonsterDefenceEffect>("Prefabs/PFMonsterDefenceEffect");
        PFDayItemGetMold        = Resources.Load<CDayItemGetMold>("Prefabs/PFDayItemGetMold");
		PFDisPlayText			= Resources.Load<CDisPlayText>("Prefabs/PFDisPlayText");
        PFElement_0				= Resources.Load<PrizeWheel_Reward>("Prefabs/PFElement_0");
		PFElement_1				= Resources.Load<PrizeWheel_Reward>("Prefabs/PFElement_1");

        PFUserPanel = Resources.Load<CUserPanel>("Prefabs/PFUserPanel");
        // The asset path here (PFRankUserInvite) does not follow the field name, so renaming the
        // asset must keep this string in step.
        PFRankUserPanel = Resources.Load<CInviteRankUSer>("Prefabs/PFRankUserInvite");
        PFFBUserPanel = Resources.Load<CFBUserPanel>("Prefabs/PFFBUserPanel");

        PFItemPercent		    = Resources.Load<CItemPercent>("Prefabs/PFItemPercent");
		PFWinList				= Resources.Load<CPFWinList>("Prefabs/PFWinList");
		PFWinListMy				= Resources.Load<CPFWinListMy>("Prefabs/PFWinListMy");
        PFServerLoadingErrorMold = Resources.Load<CPFServerLoadingErrorMold>("Prefabs/PFServerLoadingErrorMold");
        PFFBGiftPanel = Resources.Load<CFBGiftPanel>("Prefabs/PFFBGiftPanel");
        PFStageRank = Resources.Load<CPFStageRank>("Prefabs/PFStageRank");

        //소셜 이벤트
        PFEventPopupPanel = Resources.Load<CEventPopupPanel>("Prefabs/PFEventPopupPanel");
        // The friend, find-friend and request items are list-row prefabs loaded alongside the
        // event popup panel.
        PFfriendItem = Resources.Load<CPFfriendItem>("Prefabs/PFfriendItem");
        PFfindFriendItem = Resources.Load<CPFfindFriendItem>("Prefabs/PFfindFriendItem");
        PFrequestItem = Resources.Load<CPFrequestItem>("Prefabs/PFrequestItem");

        // Unlike the other fields, this one carries an m prefix, so searches for PF-prefixed names
        // will miss it.
        mPFMegaRankItem = Resources.Load<PFMegaRankItem>("Prefabs/PFMegaRankItem");
    }

	/// <summary>
	/// Loads one character's attack prefab into PFCharacter_Cro_Attack whichever character is
	/// chosen, so each call replaces the previous result and only the last character's attack is
	/// kept. For example, CreateCharacter(1004) loads PFCharacter_Bolt_Attack. Ids outside
	/// 1002–1010, such as 1001, match no case and leave the field as it was.
	/// </summary>
	public void CreateCharacter(int id)
	{
		switch (id) {
		case 1002:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Cro_Attack");
                break;
		case 1003:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Hani_Attack");
                break;
		case 1004:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Bolt_Attack");
                break;
		case 1005:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Magic_Attack");
                break;
		case 1006:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Brain_Attack");
                break;
		case 1007:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Maru_Attack");
                break;
		case 1008:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Navy_Attack");
                break;
		case 1009:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Rover_Attack");
                break;
        case 1010:
                PFCharacter_Cro_Attack = Resources.Load<CCharacterAttack>("Prefabs/PFCharacter_Gold_Attack");
                break;
        }


	}
}
