// Stand-in for the game's own server: everything it keeps in memory (tables, bundles, players) and the
// rules shared by the API areas (hearts, rewards, the player's info block).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class World
	{
		public readonly object Lock = new object();
		public readonly Tables Tables;
		public readonly Bundles Bundles;
		public readonly Dictionary<int, Member> Members = new Dictionary<int, Member>();
		public Func<DateTime> Clock = () => DateTime.UtcNow;
		public readonly Random Rng = new Random(7);
		public readonly HashSet<string> UsedTokens = new HashSet<string>(), IssuedBillTokens = new HashSet<string>();
		/// <summary>Players connected to the lobby socket: pid → socket id.</summary>
		public readonly Dictionary<int, string> Online = new Dictionary<int, string>();
		int mNextId = 1000, mNextGift = 1;

		public World(Tables tables, Bundles bundles)
		{
			Tables = tables;
			Bundles = bundles;
			bundles.Build(tables);
		}

		public DateTime Now { get { return Clock(); } }
		/// <summary>Events run from the server's start for the days their table row says.</summary>
		public readonly DateTime Started = DateTime.UtcNow.Date;
		public int HpMax { get { return Tables.Int("hpMax"); } }
		public int RefillSeconds { get { return Tables.Int("hpRefillSeconds"); } }
		public int StageCount { get { return Tables.Int("stageCount"); } }

		public Member ByUdid(string udid) { return string.IsNullOrEmpty(udid) ? null : Members.Values.FirstOrDefault(m => m.Udid == udid && !m.IsFacebook); }
		public Member ByFid(string fid) { return string.IsNullOrEmpty(fid) ? null : Members.Values.FirstOrDefault(m => m.Fid == fid); }
		public Member ByUuid(string uuid) { return string.IsNullOrEmpty(uuid) ? null : Members.Values.FirstOrDefault(m => m.Uuid == uuid); }
		public Member ByNick(string nick) { return string.IsNullOrEmpty(nick) ? null : Members.Values.FirstOrDefault(m => m.NickName == nick); }

		/// <summary>A new player with the starting values of the data file.</summary>
		public Member Join(string nick, string udid, string fid)
		{
			var start = Tables["newPlayer"];
			var m = new Member
			{
				Id = ++mNextId, NickName = nick, Udid = udid, Fid = string.IsNullOrEmpty(fid) ? null : fid,
				Coin = (int)start["coin"], CashPoint = (int)start["cashPoint"], Hp = (int)start["hp"],
				MainCoupon = (int)start["mainCoupon"], SelectedCharacterId = (int)start["selectedCharacterId"],
				HpSince = Now, Score = new int[StageCount], Star = new int[StageCount],
			};
			if (m.IsFacebook)
				m.Uuid = FacebookUuid(m);
			foreach (var c in start["characters"].AsArray())
				m.Characters[(int)c] = new Member.Hero();
			var sk = start["skill"].AsArray();
			for (int i = 0; i + 1 < sk.Count; i += 2)
				m.Skills[(int)sk[i]] = (int)sk[i + 1];
			var slots = start["skillSlots"].AsArray();
			for (int i = 0; i < 5 && i < slots.Count; i++)
				m.Slots[i] = (int)slots[i];
			var w = start["welcomeGift"];
			AddGift(m, (string)w["title"], (string)w["explain"], (string)w["gift"], (int)w["itemId"], (int)w["gift_txt"]);
			Members[m.Id] = m;
			return m;
		}

		/// <summary>A Facebook account's uuid: the Facebook id first, then '_' (LoginManager.FBfriendsAns checks that prefix).</summary>
		public static string FacebookUuid(Member m) { return m.Fid + "_" + m.Id + Guid.NewGuid().ToString("N").Substring(0, 8); }

		public void AddGift(Member m, string title, string explain, string kind, int itemId, int amount)
		{
			m.Gifts.Add(new Member.Gift { Id = mNextGift++, Title = title, Explain = explain, Kind = kind, ItemId = itemId, Amount = amount, Expires = Now.AddDays(Tables.Int("giftDays")) });
		}

		public void AddNote(Member m, string msg)
		{
			m.Notes.Add(new Member.Note { Id = mNextGift++, Msg = msg, Expires = Now.AddDays(Tables.Int("giftDays")) });
		}

		/// <summary>Gives a reward of a kind named in the tables (coin, cashPoint, hp, coupon, skill id, character id).</summary>
		public void Grant(Member m, string kind, int amount, int itemId = 0)
		{
			if (kind != null && kind.StartsWith("gt_")) kind = kind.Substring(3);
			if (kind == "cashPointFree") kind = "cashPoint";
			switch (kind)
			{
				case "coin": m.Coin += amount; break;
				case "cashPoint": case "cash": m.CashPoint += amount; break;
				case "hp": m.Hp += amount; break;
				case "coupon": case "mainCoupon": m.MainCoupon += amount; break;
				case "skill": m.Skills[itemId] = (m.Skills.TryGetValue(itemId, out int n) ? n : 0) + amount; break;
				case "character": if (!m.Characters.ContainsKey(itemId)) m.Characters[itemId] = new Member.Hero(); break;
			}
		}

		public void Refill(Member m) { m.Refill(Now, HpMax, RefillSeconds); }

		public JsonObject HpInfo(Member m)
		{
			Refill(m);
			return new JsonObject { ["hp"] = m.Hp, ["hpMax"] = HpMax, ["hpRefillTimeLeft"] = m.HpRefillTimeLeft(Now, HpMax, RefillSeconds) };
		}

		public int ExpPerLevel { get { return (int)Tables["characterLevels"]["expPerLevel"]; } }

		public JsonArray CharacterList(Member m)
		{
			var a = new JsonArray();
			foreach (var kv in m.Characters)
				a.Add(new JsonObject { ["kindId"] = kv.Key, ["level"] = kv.Value.Level, ["exp"] = kv.Value.Exp, ["nextLevelExp"] = ExpPerLevel * kv.Value.Level });
			return a;
		}

		/// <summary>list_item_character for a player: a character's slotCnt grows by one every slotLevels levels.</summary>
		public JsonArray CharacterTable(Member m)
		{
			var a = Tables.Array("list_item_character").DeepClone().AsArray();
			int every = (int)Tables["characterLevels"]["slotLevels"];
			foreach (var row in a)
				if (m.Characters.TryGetValue((int)row["id"], out var hero))
					row["slotCnt"] = (int)row["slotCnt"] + (hero.Level - 1) / every;
			return a;
		}

		/// <summary>list_item_collectRobot for a player: a robot's slotCnt is the number of its pieces the player holds (10: all, CCollectGetMold).</summary>
		public JsonArray RobotTable(Member m)
		{
			var a = Tables.Array("list_item_collectRobot").DeepClone().AsArray();
			foreach (var row in a)
				row["slotCnt"] = Tables.Array("list_item_collect").Count(i => (int)i["characterId"] == (int)row["id"] && m.Collect.Contains((int)i["id"]));
			return a;
		}

		/// <summary>Bonuses of the collection sets a player has completed (all items of a character).</summary>
		public JsonObject CollectSkillEffect(Member m)
		{
			var sum = new Dictionary<string, double>();
			foreach (var k in new[] { "rainbow", "skill_up", "pibber", "move", "bonus", "blue_bonus", "brown_bonus", "yellow_bonus",
				"purple_bonus", "sky_bonus", "red_bonus", "get_coupon_prob", "get_coupon_max", "gold_up" })
				sum[k] = 0;
			var items = Tables.Array("list_item_collect").Select(n => n.AsObject()).ToList();
			foreach (var set in Tables.Array("list_item_collectSkillSet"))
			{
				int charId = (int)(set["characterId"] ?? set["id"]);
				var need = items.Where(i => (int)i["characterId"] == charId).Select(i => (int)i["id"]).ToList();
				if (need.Count == 0 || !need.All(m.Collect.Contains))
					continue;
				for (int k = 1; k <= 5; k++)
				{
					var effect = Tables.Find("list_item_collectSkillEffect", (int)set["skillEffectId" + k]);
					if (effect == null) continue;
					string type = (string)effect["type"];
					var add = Tables["collectSkillEffectOfSet"][type];
					if (add != null && sum.ContainsKey(type))
						sum[type] += (double)add;
				}
			}
			var e = new JsonObject();
			foreach (var kv in sum)
				e[kv.Key] = kv.Key.EndsWith("bonus") ? JsonValue.Create((float)kv.Value) : JsonValue.Create((int)kv.Value);
			return e;
		}

		/// <summary>LoginResult.info.</summary>
		public JsonObject Info(Member m)
		{
			var info = HpInfo(m);
			info["id"] = m.Id;
			info["nickName"] = m.NickName;
			if (m.Uuid != null) info["uuid"] = m.Uuid;
			info["email"] = m.Email;
			info["phone"] = m.Phone;
			info["coin"] = m.Coin;
			info["cashPoint"] = m.CashPoint;
			info["mainCoupon"] = m.MainCoupon;
			info["gift_msg_cnt"] = LiveGifts(m).Count();
			info["msgCnt"] = LiveNotes(m).Count();
			info["currentLevel"] = m.CurrentLevel;
			info["challengeLevel"] = m.ChallengeLevel;
			info["selectedCharacterId"] = m.SelectedCharacterId;
			info["skill"] = m.SkillArray();
			for (int i = 0; i < 5; i++)
				info["skill" + (i + 1)] = m.Slots[i];
			info["collect"] = m.CollectArray();
			var maps = new JsonArray();
			for (int level = 1; level <= StageCount; level++)
				maps.Add(m.MapData(level));
			info["mapDataList"] = maps;
			info["mCollectSkillEffect"] = CollectSkillEffect(m);
			info["pushState"] = m.PushState;
			info["isOffline"] = m.IsOffline;
			var flags = MissionFlags(m);
			foreach (var kv in flags) info[kv.Key] = kv.Value.DeepClone();
			info["isMegaDralelor"] = RobotTable(m).Any(r => (int)r["slotCnt"] >= 10) ? 1 : 0;
			return info;
		}

		public IEnumerable<Member.Gift> LiveGifts(Member m) { return m.Gifts.Where(g => g.Expires > Now); }
		public IEnumerable<Member.Note> LiveNotes(Member m) { return m.Notes.Where(g => g.Expires > Now); }

		// ---- missions: counters per day / week / event period ----
		public string DayKey { get { return Now.ToString("yyyyMMdd"); } }
		public string WeekKey { get { return Now.Year + "w" + System.Globalization.ISOWeek.GetWeekOfYear(Now); } }

		public string PeriodKey(string period)
		{
			return period == "day" ? DayKey : period == "week" ? WeekKey : "event";
		}

		/// <summary>Counts an action (play, clear, star) for every mission period; a finished mission's reward goes to the mailbox.</summary>
		public void Track(Member m, string action, int n)
		{
			foreach (var period in new[] { "day", "week", "event" })
			{
				foreach (var mission in Tables["missions"][period].AsArray())
				{
					if ((string)mission["key"] != action) continue;
					string key = period + ":" + PeriodKey(period) + ":" + action;
					int before = m.Counter(key);
					m.Count(key, n);
					int tot = (int)mission["cntTot"];
					if (before < tot && m.Counter(key) >= tot && m.Done.Add(key))
					{
						if (mission["giftType"] != null)
							AddGift(m, "미션 보상", (string)mission["desc"], (string)mission["giftType"], 0, (int)mission["giftCnt"]);
						m.Done.Add("new:" + period);
					}
				}
			}
		}

		public JsonObject MissionFlags(Member m)
		{
			return new JsonObject
			{
				["isNewMissionDay"] = m.Done.Contains("new:day") ? 1 : 0,
				["isNewMissionWeek"] = m.Done.Contains("new:week") ? 1 : 0,
				["isNewMissionEvent"] = m.Done.Contains("new:event") ? 1 : 0,
			};
		}

		/// <summary>Best stage scores of a set of players, ranked (the friends' ranking).</summary>
		public List<Member> RankedBy(IEnumerable<Member> members, Func<Member, int> score)
		{
			return members.OrderByDescending(score).ThenBy(x => x.Id).ToList();
		}

		public int TotalScore(Member m) { return m.Score.Sum(); }
	}
}
