/*
 * Lazily created singleton that holds session state: server answers, game and rank mode
 * selections, social data, and lookup dictionaries built from the login answer. Once mLoginAns is
 * set, each Create method copies one table array into a dictionary keyed by an id, with later
 * duplicates overwriting earlier ones. The skill dictionaries are filled from flat id/count
 * sequences. The ToString methods write back only the skills whose mUseCount is nonzero, as
 * "id,useCount" pairs. CreateSkillDIC reads mDICSkillInfo, so CreateSkillInfoDIC must run before
 * it.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;
using System.Text;

public class CGamePlayerMgr {

	private static CGamePlayerMgr mpInstance;

	/// <summary>
	/// The numeric values match mGameMode, which starts at 1 (NORMAL) and is reset to 1 by Init.
	/// </summary>
	public enum GAME_MODE { NORMAL = 1, HARD = 2 }
	public static class ePowerUpItem_Skill_Num { public const int POWER_UP_ITEM_COLA = 2002, POWER_UP_ITEM_CRO = 2005; }
	
	public int mGameMode = 1;
	/// <summary>
	/// -1 means no level is selected; Init restores this value.
	/// </summary>
	public int mCurrentLevel = -1;

	//로그인
	public string mFBID = string.Empty;
	public string mFBmyUrl = string.Empty;

	//res
	public ZoneAns mZoneAns;
	public LoginAns mLoginAns;
	public EventDataAns mEventDataAns;
	public GiftMsgListAns mGiftMsgListAns;
    public FriendMsgListAns mFriendMsgListAns;
	public EventGetStageAns mEventGetStageAns;
	public EventGetStageNetworkAns mEventGetStageNetworkAns;
	public GetStageMegaAns mGetStageMegaAns;

	public int mGetMegaStageArea;

	public int mRankGameMode;//0넷코인,1넷하트,2랭킹
	public int mRank_RealTime;//0 실시간, 1 종합
	public RankGameStartAns mRankGameStartAns;
    public NetBattleGameSave mNetWorkBattleGameSave = null;
    public RankBattleGetUserAns mRankBattleGetUserAns;
	public RankBattleStageAns mRankBttleStageAns;
	public BattleRoomListAns battleRoomListAns;
	public DailyMissionAns mDailyMissionAns; //데일리 미션
	public string mRandomSkills = string.Empty;
	public string mBattleMissionType = string.Empty;
	public string targetScene = string.Empty;
	/// <summary>
	/// The name matches mRandomSkills, a string field, but nothing in this class fills either one.
	/// </summary>
	public List<int> mListRandomSkill = new List<int>();

	public int mSortType;
	public float mGameScore;
	public int mIsDralelorSkillSlot;
	//내부 정보
	public Dictionary<int, LoginResult.TableList.ListItemCharacter>			mDICCharInfo;//테이블DB) 캐릭터 기본 정보
	public Dictionary<int, LoginResult.TableList.ListItemCollectRobot>		mDICRobotInfo;//테이블DB) 로봇 기본 정보
	public Dictionary<int, LoginResult.TableList.ListItemSkill>				mDICSkillInfo;//테이블DB) 스킬 기본 정보
	/// <summary>
	/// Keyed by the character's kindId, not by an entry id, so two entries with the same kindId
	/// leave only the later one.
	/// </summary>
	public Dictionary<int, LoginResult.CharacterList>						mDICPlayerChars;// 플레이어 캐릭터 리스트
	/// <summary>
	/// Each value holds only an id, built by CreatePlayerCollectDIC from the login answer's collect
	/// id array.
	/// </summary>
	public Dictionary<int, LoginResult.CollectList>							mDICPlayerCollects;
	/// <summary>
	/// Keyed by characterId, so when several collect table rows share a character, only the last
	/// row is kept.
	/// </summary>
	public Dictionary<int, LoginResult.TableList.ListItemCollect>			mDICPlayerCollects_char;
	public Dictionary<int, LoginResult.TableList.ListItemCollectSkillEffect>mDICCollectSkillEffectsInfo;
	public Dictionary<int, LoginResult.TableList.ListItemCollectSkillSet>	mDICCollectSkillSetInfo;
	public Dictionary<int, LoginResult.TableList.ListItemCollectDrop>		mDICCollectDropInfo;

	public Dictionary<int, CSkill>											mDICSkill;// 내부 저장 스킬 유형 리스트
	public Dictionary<int, CSkill>											mDICEventSkill;// 내부 저장 스킬 유형 리스트
	public Dictionary<int, CSkill>											mDICBattleEventSkill;// 내부 저장 스킬 유형 리스트
	public Dictionary<int, CSkill>											mDICMegaStageSkill;// 내부 저장 스킬 유형 리스트

        
	public Dictionary<int, LoginResult.TableList.ListItemCollect>			mDICCollects;//테이블DB) 카드 기본 정보 (캐릭터 / 스킬 카드 )

	
	public bool mIsIDchange;

	public string mFBmFriends;//친구리스트
	public Dictionary<string, string> mDICFBurl;//친구들 이미지

	//push
	public string mPushID;
	public string mMarket;
	public int mEventPopUpCount;

	//소셜부스터 이벤트
	public int mSnsEventStage;
	public string mSnsEventPeriod = string.Empty;
	public int mEventType;

    //배틀 모드
    public int BattleGameMode;

    public int mBattleResultwin;

    public GameObject mSelectChar;
	public GameObject mMonster;
    public GameObject mNetEnemyChar;
    public GameObject mMegaStageEnemy;

	//임시 보안 코드
	public string mPass = "1234567891234567";

	/// <summary>
	/// Private so that the only instance comes from GetInst, which overwrites the nulled static
	/// field with the new object.
	/// </summary>
	private CGamePlayerMgr()
	{
		mpInstance = null;
	}

	/// <summary>
	/// Creates the instance on the first call; every later call returns the same object.
	/// </summary>
	public static CGamePlayerMgr GetInst()
	{
		if (mpInstance == null)
		{
			mpInstance = new CGamePlayerMgr();
		}

		return mpInstance;
	}

	/// <summary>
	/// Resets answers, modes, dictionaries and social/push data for a new session. Fields not named
	/// here keep their values across Init, for example mDICRobotInfo, mDICBattleEventSkill,
	/// mDICMegaStageSkill and the rank fields.
	/// </summary>
	public void Init()
	{
		mZoneAns = null;
		mLoginAns = null;
		mEventDataAns = null;
		mGiftMsgListAns = null;
        mFriendMsgListAns = null;

		mSortType = 0;
		mGameScore = 0.0f;
		mGameMode = 1;
		mCurrentLevel = -1;

		mDICCharInfo = null;
		mDICCollectSkillEffectsInfo = null;
		mDICCollectSkillSetInfo = null;
		mDICCollectDropInfo = null;
		mDICSkillInfo = null;

		mDICPlayerChars = null;
		mDICPlayerChars = null;

		mDICCollects = null;
		mDICPlayerCollects = null;
		mDICPlayerCollects_char = null;

		mDICSkill = null;

		mDICEventSkill = null;

		mFBID = string.Empty;
		mFBmyUrl = string.Empty;
		mFBmFriends = null;
		mDICFBurl = null;

		mPushID = null;
		mMarket = null;
	}

	/////////////////////////////////////////////////////////////////////////////////////
	//player Char
	public void CreateCharDIC()
	{
		// A new dictionary is made on every call, so an earlier one is discarded. If mLoginAns is
		// null, the dictionary stays empty instead of staying null.
		mDICCharInfo = new Dictionary<int, LoginResult.TableList.ListItemCharacter>();

		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_character.Length; i++)
			{
				// The indexer assignment (not Add) lets a duplicate id overwrite the earlier row
				// without throwing.
				mDICCharInfo[mLoginAns.result.tableList.list_item_character[i].id] = mLoginAns.result.tableList.list_item_character[i];
			}
		}
	}

	//player Robot
    public void CreateRobotDIC()
    {
        mDICRobotInfo = new Dictionary<int, LoginResult.TableList.ListItemCollectRobot>();
		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collectRobot.Length; i++)
			{
				mDICRobotInfo[mLoginAns.result.tableList.list_item_collectRobot[i].id] = mLoginAns.result.tableList.list_item_collectRobot[i];
			}
		}

    }
	/////////////////////////////////////////////////////////////////////////////////////
	public void CreatePlayerCharsDIC()
	{
		// Assigning by kindId makes duplicate kinds collapse to the last listed character.
		mDICPlayerChars = new Dictionary<int, LoginResult.CharacterList>();

		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.characterList.Length; i++)
			{

                mDICPlayerChars[mLoginAns.result.characterList[i].kindId] = mLoginAns.result.characterList[i];

			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	//스킬까드 임팩트 리스트
	public void CreateCollectSkillEffectInfo()
	{
		mDICCollectSkillEffectsInfo = new Dictionary<int, LoginResult.TableList.ListItemCollectSkillEffect>();
		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collectSkillEffect.Length; i++)
			{
				mDICCollectSkillEffectsInfo[mLoginAns.result.tableList.list_item_collectSkillEffect[i].id] = mLoginAns.result.tableList.list_item_collectSkillEffect[i];
			}
		}
	}

    public void CreateCollectSkillSetInfo()
	{
		mDICCollectSkillSetInfo = new Dictionary<int, LoginResult.TableList.ListItemCollectSkillSet>();
		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collectSkillSet.Length; i++)
			{
				mDICCollectSkillSetInfo[mLoginAns.result.tableList.list_item_collectSkillSet[i].id] = mLoginAns.result.tableList.list_item_collectSkillSet[i];
			}
		}
	}

	public void CreateCollectDropInfo() {

		mDICCollectDropInfo = new Dictionary<int, LoginResult.TableList.ListItemCollectDrop> ();
		if (mLoginAns != null) {
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collectDrop.Length; i++) {

				mDICCollectDropInfo[mLoginAns.result.tableList.list_item_collectDrop [i].id] = mLoginAns.result.tableList.list_item_collectDrop [i];
			}
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////
	//테이블 콜렉션 내용
	public void CreateCollectDIC()
	{
		mDICCollects = new Dictionary<int, LoginResult.TableList.ListItemCollect>();

		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collect.Length; i++)
			{
				mDICCollects[mLoginAns.result.tableList.list_item_collect[i].id] = mLoginAns.result.tableList.list_item_collect[i];
			}
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	//플레이어 collect 보유 정보
	public void CreatePlayerCollectDIC()
	{
		mDICPlayerCollects = new Dictionary<int, LoginResult.CollectList>();

		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.info.collect.Length; i++)
			{
				// info.collect holds bare ids, so each entry is wrapped in a CollectList whose
				// only set field is id; duplicate ids collapse to one entry.
				LoginResult.CollectList collect = new LoginResult.CollectList();

				collect.id = mLoginAns.result.info.collect[i];
				mDICPlayerCollects[collect.id] = collect;
			}
		}
	}

	public void CreateCollect_charDIC()
	{
		mDICPlayerCollects_char = new Dictionary<int, LoginResult.TableList.ListItemCollect>();

		if (mLoginAns != null)
		{
			for (int i = 0; i < mLoginAns.result.tableList.list_item_collect.Length; i++)
			{
				// Because the key is characterId, a lookup returns the last collect row listed for
				// that character.
				mDICPlayerCollects_char[mLoginAns.result.tableList.list_item_collect[i].characterId] = mLoginAns.result.tableList.list_item_collect[i];
			}
		}
	}
	/////////////////////////////////////////////////////////////////////////////////////
	//스킬 정보 사전 생성
	public void CreateSkillInfoDIC()
	{
		// There is no mLoginAns null check here, so the login answer must already be set, or
		// reading result throws.
		mDICSkillInfo = new Dictionary<int, LoginResult.TableList.ListItemSkill>();

		for (int i = 0; i < mLoginAns.result.tableList.list_item_skill.Length; i++)
		{
			mDICSkillInfo[mLoginAns.result.tableList.list_item_skill[i].id] = mLoginAns.result.tableList.list_item_skill[i];
		}
	}

	/////////////////////////////////////////////////////////////////////////////////////
	//스킬 사전 생성
	public void CreateSkillDIC()
	{
		mDICSkill = null;
		mDICSkill = new Dictionary<int, CSkill>();

		// info.skill is a flat array that alternates id and count, and only even indices start a
		// pair. For example, [3001, 5, 3002, 0] gives skill 3001 with count 5 and skill 3002 with
		// count 0. The array length must be even, and each id must exist in mDICSkillInfo, or the
		// lookups below throw.
		for (int i = 0; i < mLoginAns.result.info.skill.Length; i++)
		{
			if (i%2 == 0)
			{
				CSkill info = new CSkill();
				info.mId = mLoginAns.result.info.skill[i];
				info.mCount = mLoginAns.result.info.skill[i + 1];
				info.mName = mDICSkillInfo[info.mId].name;
                info.mName_dralelor = mDICSkillInfo[info.mId].name_dralelor;
				info.mPrice = mDICSkillInfo[info.mId].price;
				info.mPayType = mDICSkillInfo[info.mId].payType;
				info.mCharacterId = mDICSkillInfo[info.mId].characterId;
				info.mDescription = mDICSkillInfo[info.mId].description;
                info.mDescription_dralelor = mDICSkillInfo[info.mId].description_dralelor;
				mDICSkill[info.mId] = info;
			}
		}
	}

	public void CreateEventSkillDIC()
	{
		// The dictionary is rebuilt only when the stage's skill string is non-empty; otherwise the
		// previous mDICEventSkill, possibly null, stays in place.
		if (GetInst().mEventGetStageAns.result.eventStage.skill != string.Empty)
		{
			mDICEventSkill = null;
			mDICEventSkill = new Dictionary<int, CSkill>();

			// Pairs come from comma-separated tokens: "3001,2,3002,1" gives 3001 with count 2 and
			// 3002 with count 1. A non-numeric token makes int.Parse throw, and an odd token count
			// overruns the array at i + 1.
			string[] skillslist = GetInst().mEventGetStageAns.result.eventStage.skill.Split(','); //스킬 아이디 , 스킬 갯수
			for (int i = 0; i < skillslist.Length; i++)
			{
				if ((i) % 2 == 0)
				{
					CSkill info = new CSkill();
					info.mId = int.Parse(skillslist[i]);
					info.mCount = int.Parse(skillslist[i + 1]);
					mDICEventSkill[info.mId] = info;
				}
			}
		}
	}

    public void CreateBattleEventSkillDIC()
    {
        // Same pairing as CreateEventSkillDIC, but it reads the network event stage answer and
        // fills mDICBattleEventSkill.
        if (GetInst().mEventGetStageNetworkAns.result.eventStage.skill != string.Empty)
        {
            mDICBattleEventSkill = null;
            mDICBattleEventSkill = new Dictionary<int, CSkill>();

            string[] skillslist = GetInst().mEventGetStageNetworkAns.result.eventStage.skill.Split(','); //스킬 아이디 , 스킬 갯수
            for (int i = 0; i < skillslist.Length; i++)
            {
                if ((i)%2 == 0)
                {
                    CSkill info = new CSkill();
                    info.mId = int.Parse(skillslist[i]);
                    info.mCount = int.Parse(skillslist[i + 1]);
                    mDICBattleEventSkill[info.mId] = info;
                }
            }
        }
    }

    public void CreateMegaStageSkillDIC()
    {
        // Only the first area's skill string (areaList[0]) is used, and the list must have at
        // least one area.
        if (GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill != string.Empty)
        {
            mDICMegaStageSkill = null;
            mDICMegaStageSkill = new Dictionary<int, CSkill>();

            string[] skillslist = GetInst().mGetStageMegaAns.result.eventStage.areaList[0].skill.Split(','); //스킬 아이디 , 스킬 갯수
            for (int i = 0; i < skillslist.Length; i++)
            {
                if ((i) % 2 == 0)
                {
                    CSkill info = new CSkill();
                    info.mId = int.Parse(skillslist[i]);
                    info.mCount = int.Parse(skillslist[i + 1]);
                    mDICMegaStageSkill[info.mId] = info;
                }
            }
        }
    }

	/// <summary>
	/// Writes each event skill with a nonzero mUseCount as "id,useCount", appending a trailing
	/// comma after every pair and then trimming the last character. For example, uses of 3001 → 2,
	/// 3002 → 0 and 3005 → 1 give "3001,2,3005,1". The pair order follows the dictionary's
	/// enumeration. The result is empty when the dictionary is null or no skill was used.
	/// </summary>
	public string EventSkillToString()
	{
		StringBuilder tString = new StringBuilder();
		string skills = string.Empty;

		if (mDICEventSkill != null)
		{
			foreach (int id in mDICEventSkill.Keys)
			{
				if (mDICEventSkill[id].mUseCount != 0)
				{
					tString.Append(mDICEventSkill[id].mId.ToString());
					tString.Append(",");
					tString.Append(mDICEventSkill[id].mUseCount.ToString());
					tString.Append(",");
				}
			}
			skills = tString.ToString();
			// Any non-empty output is at least four characters ("a,b,"), so this check only skips
			// trimming when nothing was appended.
			if (skills.Length > 1)
			{
				skills = skills.Substring(0, skills.Length - 1);
			}

		}
		return skills;
	}

    /// <summary>
    /// Same format as EventSkillToString, built from mDICBattleEventSkill.
    /// </summary>
    public string BattleEventSkillToString()
    {
        StringBuilder tString = new StringBuilder();
        string skills = string.Empty;

        if (mDICBattleEventSkill != null)
        {
            foreach (int id in mDICBattleEventSkill.Keys)
            {
                if (mDICBattleEventSkill[id].mUseCount != 0)
                {
                    tString.Append(mDICBattleEventSkill[id].mId.ToString());
                    tString.Append(",");
                    tString.Append(mDICBattleEventSkill[id].mUseCount.ToString());
                    tString.Append(",");
                }
            }
            skills = tString.ToString();
            if (skills.Length > 1)
            {
                skills = skills.Substring(0, skills.Length - 1);
            }

        }
        return skills;
    }

    /// <summary>
    /// Same format as EventSkillToString, built from mDICMegaStageSkill.
    /// </summary>
    public string MegaStageSkillToString()
    {
        StringBuilder tString = new StringBuilder();
        string skills = string.Empty;

        if (mDICMegaStageSkill != null)
        {
            foreach (int id in mDICMegaStageSkill.Keys)
            {
                if (mDICMegaStageSkill[id].mUseCount != 0)
                {
                    tString.Append(mDICMegaStageSkill[id].mId.ToString());
                    tString.Append(",");
                    tString.Append(mDICMegaStageSkill[id].mUseCount.ToString());
                    tString.Append(",");
                }
            }
            skills = tString.ToString();
            if (skills.Length > 1)
            {
                skills = skills.Substring(0, skills.Length - 1);
            }

        }
        return skills;
    }
    /// <summary>
    /// Same format as EventSkillToString, but there is no null check, so CreateSkillDIC must have
    /// built mDICSkill first.
    /// </summary>
    public string SkillToString()
	{
		StringBuilder tString = new StringBuilder();
		string skills = string.Empty;

		foreach (int id in mDICSkill.Keys)
		{
			if (mDICSkill[id].mUseCount != 0)
			{
				tString.Append(mDICSkill[id].mId.ToString());
				tString.Append(",");
				tString.Append(mDICSkill[id].mUseCount.ToString());
				tString.Append(",");
			}
		}
		skills = tString.ToString();
		if (skills.Length > 1)
		{
			skills = skills.Substring(0, skills.Length - 1);
		}

		return skills;
	}
}
