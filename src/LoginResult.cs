// result of user.login and user.join (mLoginAns.result), read across the game
[System.Serializable]
public class LoginResult
{
	/// <summary>
	/// info is read across the game through mLoginAns.result.info; IapSample sends info.id as pid
	/// and updates cashPoint from a purchase check.
	/// </summary>
	public Info info;
	/// <summary>
	/// Tables sent with the login; their arrays are only as long as the JSON arrays, so index
	/// bounds depend on what the server sends.
	/// </summary>
	public TableList tableList;
	/// <summary>
	/// JsonUtility fills arrays of serializable classes element by element, matching each JSON
	/// object's keys to these field names.
	/// </summary>
	public CharacterList[] characterList;
	public SnsRanking snsRanking;
	public NoticeList[] noticeList;
	public Notice2List[] notice2List;
	public LoginBonus loginBonus;
	public Daily[] daily;
	/// <summary>
	/// Stored as an int; if the key is absent, JsonUtility leaves it at 0.
	/// </summary>
	public int isDailyBonus;
	public int day;
	public FidCntReward[] fidCntReward;
	public int limitLevel;
	public string cafeUrl;
	public string winnerMyUrl;
	/// <summary>
	/// msg and title sit on the result as in the other answers, where IapSample passes result.title
	/// and result.msg to the error message on failure.
	/// </summary>
	public string msg;
	public string title;

	[System.Serializable]
	public class Info
	{
		/// <summary>
		/// Sent as pid in the store.bill.token and store.bill.onestore requests built by IapSample.
		/// </summary>
		public int id;
		public string nickName;
		public string uuid;
		public string email;
		public string phone;
		public int hp;
		public int hpMax;
		public int hpRefillTimeLeft;
		public int coin;
		/// <summary>
		/// Overwritten with the answer's cashPoint when store.bill.onestore returns ok, before
		/// CUnityIAP.SetMoney runs.
		/// </summary>
		public int cashPoint;
		public int mainCoupon;
		public int gift_msg_cnt;
		public int msgCnt;
		public int currentLevel;
		public int challengeLevel;
		public int selectedCharacterId;
		public int[] skill;
		public int skill1;
		public int skill2;
		public int skill3;
		public int skill4;
		public int skill5;
		public int[] collect;	// collect item ids
		public MapDataList[] mapDataList;	// level n is mapDataList[n - 1]
		/// <summary>
		/// JsonUtility matches the key mCollectSkillEffect exactly; a differently named key leaves
		/// this field unfilled.
		/// </summary>
		public CollectSkillEffectArray mCollectSkillEffect;
		public int pushState;
		public int isOffline;
		public int isNewMissionDay;
		public int isNewMissionWeek;
		public int isNewMissionEvent;
		public int isMegaDralelor;
		public string urlNet;
		public string urlNetChat;
		public string mySocketID;
		public string enemyNickname;
		public int net_EnemySelectedCharId;

		[System.Serializable]
		public class MapDataList
		{
			public int level;
			public int score;
			public int isLock;
			public int star;
		}

		[System.Serializable]
		public class CollectSkillEffectArray
		{
			public int rainbow;
			public int skill_up;
			public int pibber;
			public int move;
			/// <summary>
			/// bonus and the colour bonuses are floats, unlike the int fields around them, so
			/// fractional values survive parsing.
			/// </summary>
			public float bonus;
			public float blue_bonus;
			public float brown_bonus;
			public float yellow_bonus;
			public float purple_bonus;
			public float sky_bonus;
			public float red_bonus;
			public int get_coupon_prob;
			public int get_coupon_max;
			public int gold_up;
		}
	}

	[System.Serializable]
	public class TableList
	{
		public ListItemCharacter[] list_item_character;
		public ListItemCollect[] list_item_collect;
		public ListItemCollectDrop[] list_item_collectDrop;
		public ListItemCollectRobot[] list_item_collectRobot;
		public ListItemCollectSkillEffect[] list_item_collectSkillEffect;
		public ListItemCollectSkillSet[] list_item_collectSkillSet;
		public ListItemSkill[] list_item_skill;
		public ListitemStage[] list_item_stage;	// level n is list_item_stage[n - 1]
		public LIstItemNetworkReward[] list_item_network_reward;
		public ListStore[] list_store;
		public ListStoreBill[] list_store_bill;

		[System.Serializable]
		public class ListItemCharacter
		{
			public int id;
			public string name;
			public int skill_id;
			public int slotCnt;
			public int price;
			public int property1;
			public float property2;
			public int etc;
			public string etc2;
		}

		[System.Serializable]
		public class ListItemCollect
		{
			public int id;
			public string name;
			public int characterId;
			public int slot;
		}

		[System.Serializable]
		public class ListItemCollectDrop
		{
			public int id;
			public string desc;
			public string desc_image;
			public int collectSize;
			public int collectId1;
			public int collectId2;
			public int collectId3;
			public int collectId4;
		}

		[System.Serializable]
		public class ListItemCollectRobot
		{
			public int id;
			public string name;
			public int slotCnt;
		}

		[System.Serializable]
		public class ListItemCollectSkillEffect
		{
			public int id;
			public string type;
			public string desc;
		}

		[System.Serializable]
		public class ListItemCollectSkillSet
		{
			public int id;
			public int skillEffectId1;
			public int skillEffectId2;
			public int skillEffectId3;
			public int skillEffectId4;
			public int skillEffectId5;
		}

		[System.Serializable]
		public class ListItemSkill
		{
			public int id;
			public int characterId;
			public string name;
			public string description;
			public string name_dralelor;
			public string description_dralelor;
			public int price;
			public int payType;
		}

		/// <summary>
		/// Has no level field of its own, so a stage is found only by its position in
		/// list_item_stage.
		/// </summary>
		[System.Serializable]
		public class ListitemStage
		{
			public int collectDropProb;
			public string randomSkill;
			public int rainbow_block;
			public int obstacleType;
			public int obstaclePara1;
			public int obstaclePara2;
			public int obstaclePara3;
			public int obstaclePara4;
			public int obstacle2Type;
			public int obstacle2Para1;
			public int obstacle2Para2;
			public int obstacle2Para3;
			public int obstacle2Para4;
		}

		[System.Serializable]
		public class LIstItemNetworkReward
		{
			public string type;
			public string name;
			public int cnt;
		}

		[System.Serializable]
		public class ListStore
		{
			public int id;
			public string buyType;
			public int itemCnt;
			public int price;
		}

		[System.Serializable]
		public class ListStoreBill
		{
			public int id;
			public int itemCnt;
			public int price;
		}
	}

	[System.Serializable]
	public class CharacterList
	{
		public int kindId;
		public int level;
		public int exp;
		public int nextLevelExp;
	}

	[System.Serializable]
	public class CollectList
	{
		public int id;
	}

	[System.Serializable]
	public class SnsRanking
	{
		public int fidCnt;
		/// <summary>
		/// rankingList holds the derived RankingList rows, so each element has fid and leftTime on
		/// top of the ranking.my fields.
		/// </summary>
		public RankingList[] rankingList;
		public My[] my;

		/// <summary>
		/// A ranking row as in ranking.my, plus the friend's fid and the heart cool time.
		/// </summary>
		[System.Serializable]
		public class RankingList : RankingMyAns.Result.RankingList
		{
			/// <summary>
			/// The inherited ranking.my row fields are filled too, since JsonUtility includes
			/// serializable base-class fields, so one JSON object sets both.
			/// </summary>
			public string fid;
			public int leftTime;
		}

		/// <summary>
		/// The player's own row, as in ranking.my.
		/// </summary>
		[System.Serializable]
		public class My : RankingMyAns.Result.My
		{
		}
	}

	/// <summary>
	/// A notice as in notice.list, plus the SNS event stage and period.
	/// </summary>
	[System.Serializable]
	public class NoticeList : NoticeLlistAns.NoticeList
	{
		/// <summary>
		/// stage and period are read from the same JSON object as the inherited notice fields.
		/// </summary>
		public int stage;
		public string period;
	}

	/// <summary>
	/// A patch notice: a notice.list notice plus isHighlight.
	/// </summary>
	[System.Serializable]
	public class Notice2List : NoticeLlistAns.NoticeList
	{
		/// <summary>
		/// Kept as an int, so a missing key reads as 0.
		/// </summary>
		public int isHighlight;
	}

	[System.Serializable]
	public class LoginBonus
	{
		public BonusList[] list;
		public string urlPrize;

		[System.Serializable]
		public class BonusList
		{
			public int id;
			public string giftType;
			public string giftName;
			/// <summary>
			/// An int per bonus day; JsonUtility fills it only when the key matches isDayCk
			/// exactly.
			/// </summary>
			public int isDayCk;
		}
	}

	[System.Serializable]
	public class Daily
	{
		public string type;
		public int cnt;
	}

	/// <summary>
	/// Daily and FidCntReward have the same two fields but stay separate types, each bound to its
	/// own JSON array.
	/// </summary>
	[System.Serializable]
	public class FidCntReward
	{
		public string type;
		public int cnt;
	}
}
