// Stand-in for the game's own server: events, missions and the network battle
// (event.*, mission.*, game.start/save.event*, ranking.my.eventStage*, net.*).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ApiEvents
	{
		public static void Register(Dictionary<string, ApiRoutes.Handler> h)
		{
			// ---- coupon event (the draw the player enters with coupons) ----
			h["event.get"] = EventGet;
			h["event.set"] = EventSet;
			h["event.do"] = c => EventDo(c, false);
			h["event.do.special"] = c => EventDo(c, true);
			h["event.info.get"] = EventInfo;
			h["roulette.do"] = Roulette;
			h["event.info.get.closedateSpecial"] = c => new JsonObject { ["closedateSpecial"] = Until(c.World, (int)c.World.Tables["couponEvent"]["specialDays"]) };
			h["event.video.viewCk"] = c => new JsonObject { ["ok"] = VideoViews(c) < c.World.Tables.Int("videoViewsPerDay") ? 1 : 0 };
			h["event.video.reward"] = c =>
			{
				var w = c.World; var m = c.Me;
				if (VideoViews(c) >= w.Tables.Int("videoViewsPerDay")) throw new ApiError("limit_time", "오늘은 더 볼 수 없습니다.");
				string eventId = c.Str("eventId") ?? "";
				if (eventId != "" && m.Counter(VideoKey(w, eventId)) > 0) throw new ApiError("already_reward", "이미 시청한 광고 입니다.");
				if (eventId != "") m.Count(VideoKey(w, eventId), 1);
				m.Count("video:" + w.DayKey, 1);
				m.MainCoupon += (int)w.Tables["couponEvent"]["videoCoupon"];
				// viewResult 0: the coupon was given (CAdvertisingView.OnEventVideoRewardAns)
				return new JsonObject { ["info"] = new JsonObject { ["mainCoupon"] = m.MainCoupon }, ["viewResult"] = 0 };
			};

			// ---- missions ----
			h["mission.day"] = c => Missions(c, "day");
			h["mission.week"] = c => Missions(c, "week");
			h["mission.event"] = c => Missions(c, "event");

			// ---- event stage (score and time attack) ----
			h["event.get.stage"] = EventStage;
			h["game.start.event"] = c => StartEvent(c, true);
			h["game.start.event.time"] = c => StartEvent(c, true);
			h["game.save.event"] = c => SaveEvent(c, false);
			h["game.save.event.time"] = c => SaveEvent(c, true);
			// the records are the running event's (eventStage.id); an earlier event's list is empty here
			h["ranking.my.eventStage"] = c => Ranking(c, m => m.EventScore, m => m.EventScore > 0 && CurrentEvent(c), false);
			h["ranking.my.eventStageTime"] = c => Ranking(c, m => (int)Math.Round(m.EventTime * 1000), m => m.EventTime > 0 && CurrentEvent(c), true, m => Seconds(m.EventTime));

			// ---- mega stage (areas, one best score each) ----
			h["event.get.stage.mega"] = c => new JsonObject { ["eventStage"] = MegaStage(c.World, c.Int("area")) };
			// one planet at a time: a record held on another planet must be given up first (no_area)
			h["game.start.event.mega"] = c =>
			{
				int area = c.Int("area");
				if (c.Me.MegaScores.Keys.Any(a => a != area)) throw new ApiError("no_area", "다른 행성의 기록을 포기해야 도전할 수 있습니다.");
				c.Me.MegaArea = area;
				return StartEvent(c, false);
			};
			h["game.save.event.mega"] = SaveMega;
			h["ranking.my.eventStageMega"] = c => { int area = c.Int("area"); return Ranking(c, m => Mega(m, area), m => Mega(m, area) > 0, false); };
			h["event.get.stage.mega.winner"] = MegaWinners;
			// gives up the records held on the other planets, so the planet asked for can be played
			h["event.set.stage.mega.clear"] = c =>
			{
				int area = c.Int("area");
				foreach (int a in c.Me.MegaScores.Keys.Where(a => a != area).ToList()) c.Me.MegaScores.Remove(a);
				return new JsonObject { ["result"] = "1" };
			};

			// ---- network battle ----
			h["event.get.stageNet"] = c =>
			{
				var w = c.World; var m = c.Me;
				var es = w.Tables["eventStageNet"].DeepClone().AsObject();
				es["endTime"] = EndTime(w, (int)es["days"]);
				// the tab's battle (0 escape, 1 obstacle, 2 egg, 3 block) on a map of that mission
				int type = Math.Clamp(c.Int("missionType"), 0, 3);
				es["type"] = type;
				es["stage"] = (int)es["stageByType"][type];
				es.Remove("stageByType");
				var ranked = w.RankedBy(w.Members.Values, x => x.NetScore);
				return new JsonObject { ["eventStage"] = es, ["myGrade"] = Grade(w, m.NetScore), ["myRank"] = ranked.IndexOf(m) + 1, ["myScore"] = m.NetScore.ToString() };
			};
			h["ranking.my.eventStageNet"] = c =>
			{
				var r = Ranking(c, m => m.NetScore, m => true, false);
				foreach (var row in r["rankingList"].AsArray().Concat(r["my"].AsArray()))
					row["grade"] = Grade(c.World, int.Parse((string)row["score"]));
				return r;
			};
			h["net.get.nickName.ranking"] = c =>
			{
				var w = c.World; var m = c.Me;
				w.Refill(m);
				if (m.Hp <= 0) throw new ApiError("lack_hp", "하트가 부족합니다.");
				var other = w.Members.Values.Where(x => x.Id != m.Id).OrderBy(x => Math.Abs(x.NetScore - m.NetScore)).ThenBy(x => x.Id).FirstOrDefault();
				if (other == null) throw new ApiError("no_other", "대전 상대가 없습니다.");
				var ranked = w.RankedBy(w.Members.Values, x => x.NetScore);
				var o = Person(other);
				o["rank"] = ranked.IndexOf(other) + 1; o["score"] = other.NetScore; o["grade"] = Grade(w, other.NetScore);
				o["zone"] = other.Zone; o["pid"] = other.Id; o["playTime"] = 0;
				// The bot that plays this opponent (RankBattleAi): how often it hits 3..8 (one more strong hit a
				// grade above the first) and the seconds between hits, a second sooner every two grades.
				var ng = w.Tables["netGame"]; var attacks = ng["botAttacks"].AsArray(); var times = ng["botAttackTime"].AsArray();
				int g = (int)o["grade"];
				for (int i = 3; i <= 8; i++) o["attack" + i] = (int)attacks[i - 3] + (i - 3 < g - 1 ? 1 : 0);
				o["helperProb"] = (int)ng["botHelperProb"];
				o["attackTime1"] = Math.Max(1, (int)times[0] - (g - 1) / 2); o["attackTime2"] = Math.Max(2, (int)times[1] - (g - 1) / 2);
				return new JsonObject { ["other"] = o };
			};
			h["net.nickName.search"] = c =>
			{
				var w = c.World;
				var other = w.ByNick(c.Str("nickName"));
				if (other == null || other.Id == c.Me.Id) throw new ApiError("no_other", "찾는 친구가 없습니다.");
				if (!w.Online.TryGetValue(other.Id, out var sid)) throw new ApiError("no_connect", "접속 중이 아닙니다.");
				// in the lobby but not taking invites (network.toggle): found, marked isOffline
				if (other.IsOffline == 1) return new JsonObject { ["socketId"] = sid, ["coin"] = other.Coin, ["cashPoint"] = other.CashPoint, ["isOffline"] = 1 };
				w.Refill(other);
				if (other.Hp <= 0) throw new ApiError("lack_hp_other", "상대의 하트가 부족합니다.");
				return new JsonObject { ["socketId"] = sid, ["coin"] = other.Coin, ["cashPoint"] = other.CashPoint, ["isOffline"] = other.IsOffline };
			};
			h["net.game.start"] = c =>
			{
				var w = c.World; var m = c.Me;
				ApiPlay.UseHeart(w, m);
				m.NetGame = new JsonObject { ["gameMode"] = c.Int("gameMode"), ["item"] = c.Str("item") ?? "", ["pidOther"] = c.Int("pidOther") };
				w.Track(m, "play", 1);
				return new JsonObject { ["info"] = w.HpInfo(m) };
			};
			h["net.game.save"] = NetSave;
		}

		static int Until(World w, int days) { return Math.Max(0, (int)(w.Started.AddDays(days) - w.Now).TotalSeconds); }
		static string EndTime(World w, int days) { return w.Started.AddDays(days).ToString("yyyy-MM-dd HH:mm:ss"); }
		static int VideoViews(Call c) { return c.Me.Counter("video:" + c.World.DayKey); }
		/// <summary>The counter of one in-house video (its eventIdSpecial) for today.</summary>
		public static string VideoKey(World w, string eventId) { return "video:" + w.DayKey + ":" + eventId; }
		static int Mega(Member m, int area) { return m.MegaScores.TryGetValue(area, out int s) ? s : 0; }
		static bool CurrentEvent(Call c) { return c.Int("eventStageId") == (int)c.World.Tables["eventStage"]["id"]; }
		static string Seconds(double t) { return t.ToString("F6", System.Globalization.CultureInfo.InvariantCulture); }

		static JsonObject Person(Member m)
		{
			return new JsonObject { ["nickName"] = m.NickName, ["selectedCharacterId"] = m.SelectedCharacterId,
				["isDralelor"] = m.Characters.TryGetValue(m.SelectedCharacterId, out var h) && h.Level >= 10 ? 1 : 0 };
		}

		static JsonObject EventGet(Call c)
		{
			var w = c.World; var m = c.Me; var ev = w.Tables["couponEvent"];
			return new JsonObject
			{
				["no_data"] = string.IsNullOrEmpty(m.Phone) ? 1 : 0, ["phone"] = m.Phone, ["email"] = m.Email,
				["closedate"] = Until(w, (int)ev["days"]), ["closedateSpecial"] = Until(w, (int)ev["specialDays"]),
				["remainCnt"] = Math.Max(0, (int)ev["remainCnt"] - m.CouponEntries),
				["remainCntSpecial"] = Math.Max(0, (int)ev["remainCntSpecial"] - m.SpecialEntries),
				["isSpecialCouponEvent"] = Until(w, (int)ev["specialDays"]) > 0 ? 1 : 0,
			};
		}

		static JsonObject EventSet(Call c)
		{
			string phone = (c.Str("phone") ?? "").Replace("-", "");
			string email = c.Str("email") ?? "";
			if (phone == "") throw new ApiError("no_phone", "전화번호를 입력해 주세요.");
			if (!phone.All(char.IsDigit) || phone.Length < 10 || phone.Length > 11) throw new ApiError("wrong_phone", "전화번호가 올바르지 않습니다.");
			if (email != "" && (email.IndexOf('@') < 1 || email.IndexOf('.', email.IndexOf('@')) < 0)) throw new ApiError("wrong_email", "이메일이 올바르지 않습니다.");
			c.Me.Phone = phone;
			c.Me.Email = email;
			return new JsonObject { ["ok"] = 1 };
		}

		/// <summary>Enters the draw with coupons: one for the main event, specialCouponCost for the special one.</summary>
		static JsonObject EventDo(Call c, bool special)
		{
			var w = c.World; var m = c.Me; var ev = w.Tables["couponEvent"];
			if (string.IsNullOrEmpty(m.Phone)) throw new ApiError("no_phone", "전화번호를 먼저 등록해 주세요.");
			int days = (int)ev[special ? "specialDays" : "days"];
			if (Until(w, days) <= 0) throw new ApiError("no_event", "이벤트 기간이 아닙니다.");
			int cost = special ? w.Tables.Int("specialCouponCost") : 1;
			if (m.MainCoupon < cost) throw new ApiError("lack_mainCoupon", "쿠폰이 부족합니다.");
			if (special ? m.SpecialEntries >= (int)ev["remainCntSpecial"] : m.CouponEntries >= (int)ev["remainCnt"]) throw new ApiError("already_do", "응모 횟수를 모두 사용했습니다.");
			m.MainCoupon -= cost;
			if (special) m.SpecialEntries++; else m.CouponEntries++;
			return new JsonObject { ["info"] = new JsonObject { ["mainCoupon"] = m.MainCoupon } };
		}

		static JsonObject EventInfo(Call c)
		{
			var w = c.World;
			var rows = w.Tables.Array("roulette").Select(r => new JsonObject
			{
				["id"] = (int)r["id"], ["type"] = (string)r["type"], ["cnt"] = (int)r["cnt"], ["imgUrlRoulette"] = (string)r["imgUrlRoulette"],
				["msgSpecial"] = (string)r["msgSpecial"], ["isWinner"] = (string)r["type"] == "winner" ? 1 : 0,
			}).ToList();
			var shuffled = rows.Select(r => r.DeepClone()).OrderBy(_ => w.Rng.Next()).ToArray();
			return new JsonObject
			{
				["rouletteList"] = new JsonArray(rows.Select(r => (JsonNode)r).ToArray()),
				["rouletteListRandom"] = new JsonArray(shuffled),
				["winnerRateSum"] = w.Tables.Array("roulette").Where(r => (string)r["type"] == "winner").Sum(r => (int)r["rate"]),
			};
		}

		/// <summary>One spin: a coupon (free after an ad), a prize drawn by the table's rates; goods go to the
		/// mailbox, a "winner" prize to the player's winner list.</summary>
		static JsonObject Roulette(Call c)
		{
			var w = c.World; var m = c.Me; var ev = w.Tables["couponEvent"];
			if (c.Int("isUnityAdsView") != 1)
			{
				if (m.MainCoupon < 1) throw new ApiError("lack_mainCoupon", "쿠폰이 부족합니다.");
				m.MainCoupon--;
			}
			var rows = w.Tables.Array("roulette").Select(r => r.AsObject()).ToList();
			int roll = w.Rng.Next(rows.Sum(r => (int)r["rate"]));
			int index = 0;
			while (index < rows.Count - 1 && roll >= (int)rows[index]["rate"]) { roll -= (int)rows[index]["rate"]; index++; }
			var prize = rows[index];
			string type = (string)prize["type"];
			if (type == "winner")
				m.Wins.Add(new JsonObject { ["imgUrlRoulette"] = (string)prize["imgUrlRoulette"], ["msg"] = (string)prize["msgSpecial"],
					["regTime"] = w.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["RECEIVERMOBILE"] = m.Phone, ["SMS_STATUS"] = "0" });
			else
				w.AddGift(m, "룰렛 보상", "룰렛에서 받은 선물", type, 0, (int)prize["cnt"]);
			return new JsonObject
			{
				["roulette"] = new JsonArray(new JsonObject { ["id"] = (int)prize["id"], ["type"] = type, ["cnt"] = (int)prize["cnt"] }),
				["rouletteNum"] = index + 1,
				["msgSpecial"] = (string)prize["msgSpecial"],
				["info"] = new JsonObject { ["gift_msg_cnt"] = w.LiveGifts(m).Count(), ["mainCoupon"] = m.MainCoupon },
				["remainCnt"] = m.MainCoupon, ["remainCntSpecial"] = m.MainCoupon,
				["closedateSpecial"] = Until(w, (int)ev["specialDays"]),
				["winnerList"] = new JsonArray(w.Members.Values.SelectMany(x => x.Wins.Select(x2 => (JsonNode)(x.NickName + "님 " + (string)x2["msg"] + " 당첨"))).ToArray()),
			};
		}

		static JsonObject Missions(Call c, string period)
		{
			var w = c.World; var m = c.Me;
			int closedate = period == "day" ? (int)(w.Now.Date.AddDays(1) - w.Now).TotalSeconds
				: period == "week" ? (int)(w.Now.Date.AddDays(((int)DayOfWeek.Monday - (int)w.Now.DayOfWeek + 7) % 7 == 0 ? 7 : ((int)DayOfWeek.Monday - (int)w.Now.DayOfWeek + 7) % 7) - w.Now).TotalSeconds
				: 0;
			var list = new JsonArray();
			foreach (var mission in w.Tables["missions"][period].AsArray())
			{
				string key = period + ":" + w.PeriodKey(period) + ":" + (string)mission["key"];
				int tot = (int)mission["cntTot"];
				var row = new JsonObject
				{
					["desc"] = (string)mission["desc"], ["cnt"] = Math.Min(tot, m.Counter(key)), ["cntTot"] = tot,
					["giftType"] = (string)mission["giftType"] ?? "", ["giftCnt"] = (int?)mission["giftCnt"] ?? 0, ["giftName"] = (string)mission["giftName"] ?? "",
					["closedate"] = period == "event" ? Until(w, (int)mission["days"]) : closedate,
					["urlPrize"] = (string)mission["urlPrize"] ?? "", ["txtPrize"] = (string)mission["txtPrize"] ?? "",
					["link"] = (string)mission["link"] ?? "", ["linkScene"] = (string)mission["linkScene"] ?? "",
					["isNew"] = m.Done.Contains(key) ? 1 : 0,
				};
				list.Add(row);
			}
			string flag = period == "day" ? "isNewMissionDay" : period == "week" ? "isNewMissionWeek" : "isNewMissionEvent";
			m.Done.Remove("new:" + period);	// seen
			var r = new JsonObject { ["list"] = list, ["info"] = new JsonObject { [flag] = 0 } };
			if (period != "event")
			{
				r["main"] = list.Count > 0 ? list[0].DeepClone() : new JsonObject();
				r["isPhone"] = string.IsNullOrEmpty(m.Phone) ? 0 : 1;
			}
			return r;
		}

		static JsonObject EventStage(Call c)
		{
			var w = c.World; var m = c.Me;
			var es = w.Tables["eventStage"].DeepClone().AsObject();
			int days = (int)es["days"];
			es["beginTime"] = w.Started.ToString("yyyy-MM-dd HH:mm:ss");
			es["endTime"] = EndTime(w, days);
			es["closedate"] = Until(w, days);
			var byScore = w.RankedBy(w.Members.Values.Where(x => x.EventScore > 0), x => x.EventScore);
			var byTime = w.Members.Values.Where(x => x.EventTime > 0).OrderBy(x => x.EventTime).ThenBy(x => x.Id).ToList();
			return new JsonObject
			{
				["eventStage"] = es,
				["myScore"] = m.EventScore, ["myRank"] = byScore.IndexOf(m) + 1,
				["myScoreTime"] = Seconds(m.EventTime), ["myRankTime"] = byTime.IndexOf(m) + 1,
			};
		}

		/// <summary>A game of an event; the event stage's prize needs the player's contact details (event.set) first.</summary>
		static JsonObject StartEvent(Call c, bool needPhone)
		{
			var w = c.World; var m = c.Me;
			if (needPhone && string.IsNullOrEmpty(m.Phone)) throw new ApiError("no_phone", "이벤트 참여 정보를 먼저 등록해 주세요.");
			ApiPlay.UseHeart(w, m);
			w.Track(m, "play", 1);
			var info = w.HpInfo(m);
			info["isNoChaEffect"] = 0;
			return new JsonObject { ["info"] = info };
		}

		/// <summary>An event stage's result: score mode keeps the best score, time mode the best (shortest) time.</summary>
		static JsonObject SaveEvent(Call c, bool timeMode)
		{
			var w = c.World; var m = c.Me;
			ApiPlay.UseSkills(m, c.Str("skill"));
			bool clear = c.Int("isClear") == 1;
			double score = c.Num("score");
			int coupon = Math.Max(0, c.Int("coupon"));
			m.MainCoupon += coupon;
			int isScore = 0;
			if (clear && !timeMode && score > m.EventScore) { m.EventScore = (int)score; isScore = 1; }
			if (clear && timeMode && score > 0 && (m.EventTime <= 0 || score < m.EventTime)) { m.EventTime = score; isScore = 1; }
			var rw = w.Tables["eventSaveRewards"];
			int star = clear ? 3 : 0;
			int coin = clear ? (int)rw["coinClear"] + (int)rw["coinPerStar"] * star : 0;
			m.Coin += coin;
			int rank = timeMode
				? w.Members.Values.Where(x => x.EventTime > 0).OrderBy(x => x.EventTime).ThenBy(x => x.Id).ToList().IndexOf(m) + 1
				: w.RankedBy(w.Members.Values.Where(x => x.EventScore > 0), x => x.EventScore).IndexOf(m) + 1;
			if (clear) w.Track(m, "clear", 1);
			return new JsonObject
			{
				["info"] = new JsonObject { ["coin"] = m.Coin }, ["rank"] = rank, ["score"] = score, ["isScore"] = isScore, ["star"] = star,
				["coin"] = coin, ["coupon"] = coupon, ["exp"] = 0, ["levelUp"] = 0, ["coinCharacter"] = 0, ["coinCollect"] = 0,
				["characterList"] = w.CharacterList(m), ["list_item_character"] = w.CharacterTable(m),
			};
		}

		/// <summary>rankingList and my for a score; rows with rank, nickName, selectedCharacterId, isDralelor, score
		/// (shown as the score, or as shown gives it).</summary>
		static JsonObject Ranking(Call c, Func<Member, int> score, Func<Member, bool> ranked, bool ascending, Func<Member, string> shown = null)
		{
			var w = c.World; var m = c.Me;
			var who = w.Members.Values.Where(ranked);
			var list = (ascending ? who.OrderBy(score).ThenBy(x => x.Id) : who.OrderByDescending(score).ThenBy(x => x.Id)).ToList();
			var rows = new JsonArray();
			JsonObject mine = null;
			for (int i = 0; i < list.Count; i++)
			{
				var row = Person(list[i]);
				row["rank"] = (i + 1).ToString();
				row["score"] = shown != null ? shown(list[i]) : score(list[i]).ToString();
				if (list[i] == m) mine = row;
				if (i < 50) rows.Add(row);
			}
			// a player without a score still gets a row of its own, score "0" (the game reads my[0])
			if (mine == null) { mine = Person(m); mine["rank"] = "0"; mine["score"] = "0"; }
			var my = new JsonArray(mine.DeepClone());
			return new JsonObject { ["rankingList"] = rows, ["my"] = my };
		}

		/// <summary>The mega event; for an area (1-5) only that planet's steps in areaList.</summary>
		static JsonObject MegaStage(World w, int area)
		{
			var es = w.Tables["eventStageMega"].DeepClone().AsObject();
			if (area > 0)
				es["areaList"] = new JsonArray(es["areaList"].AsArray().Where(a => (int)a["area"] == area).Select(a => a.DeepClone()).ToArray());
			int days = (int)es["days"];
			es["beginTime"] = w.Started.ToString("yyyy-MM-dd HH:mm:ss");
			es["endTime"] = EndTime(w, days);
			es["regTime"] = es["beginTime"].DeepClone();
			es["closedate"] = Until(w, days);
			es.Remove("days");
			return es;
		}

		static JsonObject Record(World w, Member who, int area)
		{
			// no holder: no selectedCharacterId (the game reads its absence as "no previous master")
			if (who == null) return new JsonObject { ["rank"] = "0", ["isDralelor"] = 0, ["nickName"] = "", ["score"] = "0" };
			var ranked = w.RankedBy(w.Members.Values.Where(x => Mega(x, area) > 0), x => Mega(x, area));
			var p = Person(who);
			p["selectedCharacterId"] = who.SelectedCharacterId.ToString();
			p["rank"] = (ranked.IndexOf(who) + 1).ToString();
			p["score"] = Mega(who, area).ToString();
			return p;
		}

		static Member Top(World w, int area)
		{
			return w.RankedBy(w.Members.Values.Where(x => Mega(x, area) > 0), x => Mega(x, area)).FirstOrDefault();
		}

		static JsonObject SaveMega(Call c)
		{
			var w = c.World; var m = c.Me; int area = m.MegaArea;
			ApiPlay.UseSkills(m, c.Str("skill"));
			m.MainCoupon += Math.Max(0, c.Int("coupon"));
			var topPrev = Top(w, area);
			var winnerPrev = Record(w, topPrev, area);
			var myPrev = Record(w, Mega(m, area) > 0 ? m : null, area);
			int score = (int)c.Num("score");
			bool better = c.Int("isClear") == 1 && score > Mega(m, area);
			if (better) m.MegaScores[area] = score;
			var top = Top(w, area);
			// 1 the planet won, 2 not the master, 3 the master's own record raised, 4 the master kept below the record
			string winState = top != m ? "2" : topPrev != m ? "1" : better ? "3" : "4";
			return new JsonObject
			{
				["winnerRecordPrev"] = winnerPrev, ["myRecordPrev"] = myPrev,
				["winnerRecord"] = Record(w, top, area), ["myRecord"] = Record(w, Mega(m, area) > 0 ? m : null, area),
				["winState"] = winState, ["score"] = score.ToString(),
			};
		}

		static JsonObject MegaWinners(Call c)
		{
			var w = c.World;
			var es = MegaStage(w, 0);
			var list = new JsonArray();
			foreach (int area in es["areaList"].AsArray().Select(a => (int)a["area"]).Distinct())
			{
				var top = Top(w, area);
				var rec = Record(w, top, area);
				rec["selectedCharacterId"] = top == null ? 0 : top.SelectedCharacterId;
				if (top == null) rec.Remove("rank");	// a planet without a master has no rank
				list.Add(new JsonObject { ["isWinner"] = top == c.Me ? 1 : 0, ["winner"] = rec });
			}
			return new JsonObject { ["isWinnerList"] = list, ["eventStage"] = es };
		}

		public static int Grade(World w, int netScore)
		{
			return Math.Max(1, netScore / (int)w.Tables["netGame"]["gradeStep"] - 9);
		}

		/// <summary>The battle result: the side with more health left wins and takes scoreChange points.</summary>
		static JsonObject NetSave(Call c)
		{
			var w = c.World; var m = c.Me; var ng = w.Tables["netGame"];
			var game = m.NetGame ?? new JsonObject { ["gameMode"] = 0, ["item"] = "" };
			m.NetGame = null;
			// win: 1 won, 0 draw (same health), -1 lost; scoreChange is the size of the change (the client adds the sign).
			int result = Math.Sign(c.Int("health") - c.Int("healthOther"));
			bool win = result > 0;
			int change = result == 0 ? 0 : (int)ng["scoreChange"];
			int gradeBefore = Grade(w, m.NetScore);
			m.NetScore = Math.Max(0, m.NetScore + result * change);
			int coin = win ? (int)ng["winCoin"] : 0;
			m.Coin += coin;
			if (win) { m.NetWins++; w.Track(m, "clear", 1); }
			var ranked = w.RankedBy(w.Members.Values, x => x.NetScore);
			return new JsonObject
			{
				["gameMode"] = (int)game["gameMode"], ["item"] = (string)game["item"], ["isCoin"] = coin > 0 ? 1 : 0, ["isCashPoint"] = 0,
				["scoreChange"] = change, ["score"] = m.NetScore, ["rank"] = ranked.IndexOf(m) + 1,
				["grade"] = Grade(w, m.NetScore), ["gradeChange"] = Grade(w, m.NetScore) - gradeBefore, ["win"] = result,
			};
		}
	}
}
