// Stand-in for the game's own server: the API calls of play and the shop
// (game.start, game.save, store.buy, store.bill.*, character.buy2/set2, skill.buy/set/remove).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ApiPlay
	{
		public static void Register(Dictionary<string, ApiRoutes.Handler> h)
		{
			h["game.start"] = GameStart;
			h["game.save"] = GameSave;
			h["store.buy"] = StoreBuy;
			h["store.bill.android"] = c => { if (!Signed(c.Str("token"), c.Str("signature"))) throw new ApiError("no_signature"); return Bill(c); };
			// the token issued by store.bill.token, signed by the store: "token.signature"
			h["store.bill.onestore"] = c => { string[] t = (c.Str("token") ?? "").Split('.'); if (t.Length != 2 || !c.World.IssuedBillTokens.Contains(t[0]) || !Signed(t[0], t[1])) throw new ApiError("no_token"); return Bill(c); };
			// The one-store purchase starts with a token from this server.
			h["store.bill.token"] = c =>
			{
				if (c.World.Tables.Find("list_store_bill", c.Int("id")) == null) throw new ApiError("no_bill");
				string token = c.Me.Id + "-" + System.Guid.NewGuid().ToString("N");
				c.World.IssuedBillTokens.Add(token);
				return new JsonObject { ["token"] = token };
			};
			// Continue after a lost stage, for cash points.
			h["resurrection.do"] = c =>
			{
				Pay(c.Me, "cashPoint", c.World.Tables.Int("resurrectionCash"));
				return new JsonObject { ["info"] = new JsonObject { ["cashPoint"] = c.Me.CashPoint } };
			};
			h["character.buy2"] = CharacterBuy;
			h["character.set2"] = c =>
			{
				if (!c.Me.Characters.ContainsKey(c.Int("id"))) throw new ApiError("no_id");
				c.Me.SelectedCharacterId = c.Int("id");
				return new JsonObject { ["info"] = new JsonObject { ["selectedCharacterId"] = c.Me.SelectedCharacterId } };
			};
			h["skill.buy"] = SkillBuy;
			h["skill.set"] = c => SkillSlot(c, c.Int("id"));
			h["skill.remove"] = c => SkillSlot(c, 0);
		}

		/// <summary>Takes a heart and opens the stage (it must be unlocked).</summary>
		static JsonObject GameStart(Call c)
		{
			var w = c.World; var m = c.Me;
			int stage = c.Int("stage");
			if (stage < 1 || stage > m.ChallengeLevel || stage > w.StageCount) throw new ApiError("bad_stage", "열리지 않은 스테이지입니다.");
			UseHeart(w, m);
			m.CurrentLevel = stage;
			w.Track(m, "play", 1);
			var info = w.HpInfo(m);
			info["currentLevel"] = stage;
			return new JsonObject { ["info"] = info, ["collectSkillEffect"] = w.CollectSkillEffect(m) };
		}

		public static void UseHeart(World w, Member m)
		{
			w.Refill(m);
			if (m.Hp <= 0) throw new ApiError("lack_hp", "하트가 부족합니다.");
			if (m.Hp >= w.HpMax) m.HpSince = w.Now;
			m.Hp--;
		}

		/// <summary>Takes the used skills ("id,count,id,count,") from the player's stock.</summary>
		public static void UseSkills(Member m, string used)
		{
			var parts = (used ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i + 1 < parts.Length; i += 2)
				if (int.TryParse(parts[i], out int id) && int.TryParse(parts[i + 1], out int n) && m.Skills.ContainsKey(id))
					m.Skills[id] = Math.Max(0, m.Skills[id] - n);
		}

		static int Stars(World w, int score)
		{
			var thresholds = w.Tables["stageRewards"]["starScores"].AsArray();
			int star = 1;
			for (int i = 1; i < thresholds.Count; i++)
				if (score >= (int)thresholds[i]) star = i + 1;
			return star;
		}

		static JsonObject GameSave(Call c)
		{
			var w = c.World; var m = c.Me;
			var rewards = w.Tables["stageRewards"];
			int stage = c.Int("stage");
			if (stage < 1 || stage > w.StageCount) throw new ApiError("bad_stage");
			bool clear = c.Int("isClear") == 1;
			int score = (int)c.Num("score");
			UseSkills(m, c.Str("skill"));
			int coupon = Math.Max(0, c.Int("coupon"));
			m.MainCoupon += coupon;

			var r = new JsonObject { ["isScore"] = 0, ["isNextStageOpen"] = 0, ["collectId"] = 0, ["levelUp"] = 0, ["score"] = score, ["coupon"] = coupon,
				["star"] = 0, ["coin"] = 0, ["coinClear"] = 0, ["coinCharacter"] = 0, ["coinCollect"] = 0, ["exp"] = 0 };
			int star = clear ? Stars(w, score) : 0;
			r["star"] = star;
			if (score > m.Score[stage - 1] || star > m.Star[stage - 1])
			{
				m.Score[stage - 1] = Math.Max(score, m.Score[stage - 1]);
				m.Star[stage - 1] = Math.Max(star, m.Star[stage - 1]);
				r["isScore"] = 1;
				r["mapData"] = m.MapData(stage);
				r["snsRanking"] = ApiSocial.SnsRanking(w, m);
			}
			if (clear)
			{
				w.Track(m, "clear", 1);
				w.Track(m, "star", star);
				if (m.Done.Add("clear:" + stage))
				{
					var gifts = new JsonArray();
					foreach (var g in rewards["firstClear"].AsArray())
					{
						w.Grant(m, (string)g["type"], (int)g["cnt"]);
						gifts.Add(g.DeepClone());
					}
					r["stageClear"] = gifts;
				}
				if (stage == m.ChallengeLevel && stage < w.StageCount)
				{
					m.ChallengeLevel++;
					r["isNextStageOpen"] = 1;
					r["mapDataNext"] = m.MapData(stage + 1);
				}
				// Coins: clear + stars, the character's level, the collection.
				var hero = m.Characters.TryGetValue(m.SelectedCharacterId, out var h) ? h : null;
				int coinClear = (int)rewards["coinClear"] + (int)rewards["coinPerStar"] * star;
				int coinCharacter = hero == null ? 0 : (int)rewards["coinPerCharacterLevel"] * hero.Level;
				int coinCollect = (int)rewards["coinPerCollect"] * m.Collect.Count;
				m.Coin += coinClear + coinCharacter + coinCollect;
				r["coinClear"] = coinClear; r["coinCharacter"] = coinCharacter; r["coinCollect"] = coinCollect;
				r["coin"] = coinClear + coinCharacter + coinCollect;
				if (hero != null)
				{
					int exp = (int)w.Tables["characterLevels"]["expPerClear"];
					r["exp"] = exp;
					hero.Exp += exp;
					while (hero.Level < w.Tables.Int("limitLevel") && hero.Exp >= w.ExpPerLevel * hero.Level)
					{
						hero.Exp -= w.ExpPerLevel * hero.Level;
						hero.Level++;
						r["levelUp"] = 1;
					}
				}
				r["collectId"] = DropCollect(w, m, stage);
			}
			r["info"] = new JsonObject { ["skill"] = m.SkillArray(), ["collect"] = m.CollectArray(), ["challengeLevel"] = m.ChallengeLevel, ["coin"] = m.Coin };
			r["characterList"] = w.CharacterList(m);
			r["list_item_character"] = w.CharacterTable(m);
			r["list_item_collectRobot"] = w.RobotTable(m);
			if (r["snsRanking"] == null) r["snsRanking"] = ApiSocial.SnsRanking(w, m);
			return r;
		}

		/// <summary>A collection item of the stage's drop list the player lacks, with the stage's drop chance (per 10000).</summary>
		static int DropCollect(World w, Member m, int stage)
		{
			int prob = (int)w.Tables.StageTable()[stage - 1]["collectDropProb"];
			var drop = w.Tables.Find("list_item_collectDrop", stage);
			if (prob <= 0 || drop == null || w.Rng.Next(10000) >= prob) return 0;
			for (int k = 1; k <= 4; k++)
			{
				int id = (int)drop["collectId" + k];
				if (id != 0 && !m.Collect.Contains(id)) { m.Collect.Add(id); return id; }
			}
			return 0;
		}

		static JsonObject StoreBuy(Call c)
		{
			var w = c.World; var m = c.Me;
			var item = w.Tables.Find("list_store", c.Int("id"));
			if (item == null) throw new ApiError("no_id");
			string pay = (string)item["pay"];
			int price = (int)item["price"];
			Pay(m, pay, price);
			w.Refill(m);
			w.Grant(m, (string)item["item"], (int)item["itemCnt"]);
			var info = w.HpInfo(m);
			info["coin"] = m.Coin; info["cashPoint"] = m.CashPoint;
			string got = (string)item["item"];
			return new JsonObject
			{
				["info"] = info, ["id"] = c.Int("id"), ["itemId"] = c.Int("id"), ["itemCnt"] = (int)item["itemCnt"],
				["isCoin"] = pay == "coin" || got == "gt_coin" ? 1 : 0,
				["isCashPoint"] = pay == "cashPoint" || got == "gt_cashPointFree" ? 1 : 0,
				["isHp"] = got == "gt_hp" ? 1 : 0,
			};
		}

		public static void Pay(Member m, string pay, int price)
		{
			if (pay == "coin")
			{
				if (m.Coin < price) throw new ApiError("lack_coin", "코인이 부족합니다.");
				m.Coin -= price;
			}
			else
			{
				if (m.CashPoint < price) throw new ApiError("lack_cashPoint", "보석이 부족합니다.");
				m.CashPoint -= price;
			}
		}

		/// <summary>The key the billing stand-in signs paid receipts with (HMAC-SHA256 over the token, hex), as a store does.</summary>
		const string ReceiptKey = "store-billing-stand-in";

		static bool Signed(string token, string signature)
		{
			return signature == Convert.ToHexString(System.Security.Cryptography.HMACSHA256.HashData(System.Text.Encoding.UTF8.GetBytes(ReceiptKey), System.Text.Encoding.UTF8.GetBytes(token ?? "")));
		}

		/// <summary>A store receipt: each token counts once; the bill item gives its cash points.</summary>
		static JsonObject Bill(Call c)
		{
			var w = c.World; var m = c.Me;
			string token = c.Str("token");
			if (string.IsNullOrEmpty(token)) throw new ApiError("no_token");
			var item = w.Tables.Find("list_store_bill", c.Int("id"));
			if (item == null) throw new ApiError("no_bill");
			if (!w.UsedTokens.Add(token)) throw new ApiError("already_token");
			m.CashPoint += (int)item["itemCnt"];
			return new JsonObject { ["info"] = new JsonObject { ["cashPoint"] = m.CashPoint }, ["cashPoint"] = m.CashPoint };
		}

		static JsonObject CharacterBuy(Call c)
		{
			var w = c.World; var m = c.Me;
			int id = c.Int("id");
			var row = w.Tables.Find("list_item_character", id);
			if (row == null) throw new ApiError("no_id");
			if (m.Characters.ContainsKey(id)) throw new ApiError("already_do", "이미 보유한 캐릭터입니다.");
			Pay(m, "cashPoint", (int)row["price"]);
			m.Characters[id] = new Member.Hero();
			w.Grant(m, "skill", w.Tables.Int("characterBuySkillCnt"), (int)row["skill_id"]);
			return new JsonObject
			{
				["info"] = new JsonObject { ["cashPoint"] = m.CashPoint, ["coin"] = m.Coin, ["skill"] = m.SkillArray() },
				["characterInfo"] = new JsonObject { ["kindId"] = id },
				["characterList"] = w.CharacterList(m),
				["isCashPoint"] = 1, ["isCoin"] = 0,
			};
		}

		static JsonObject SkillBuy(Call c)
		{
			var w = c.World; var m = c.Me;
			int id = c.Int("id");
			int cnt = Math.Max(1, c.Int("cnt"));
			var row = w.Tables.Find("list_item_skill", id);
			if (row == null) throw new ApiError("no_skill");
			bool coin = (int)row["payType"] == 1;
			Pay(m, coin ? "coin" : "cashPoint", (int)row["price"] * cnt);
			w.Grant(m, "skill", cnt, id);
			return new JsonObject
			{
				["info"] = new JsonObject { ["cashPoint"] = m.CashPoint, ["coin"] = m.Coin, ["skill"] = m.SkillArray() },
				["isCoin"] = coin ? 1 : 0, ["isCashPoint"] = coin ? 0 : 1, ["id"] = id, ["itemId"] = id,
			};
		}

		/// <summary>skill.set / skill.remove: slot index 1..5 gets a held skill, or 0.</summary>
		static JsonObject SkillSlot(Call c, int id)
		{
			var m = c.Me;
			int index = c.Int("index");
			if (index < 1 || index > m.Slots.Length) throw new ApiError("error", "잘못된 슬롯입니다.");
			if (id != 0 && (!m.Skills.TryGetValue(id, out int n) || n <= 0)) throw new ApiError("no_skill", "스킬이 없습니다.");
			m.Slots[index - 1] = id;
			var info = new JsonObject();
			for (int i = 0; i < m.Slots.Length; i++) info["skill" + (i + 1)] = m.Slots[i];
			return new JsonObject { ["info"] = info, ["index"] = index };
		}
	}
}
