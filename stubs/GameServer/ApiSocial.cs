// Stand-in for the game's own server: mailbox, friends, rankings, winners and notices
// (gift.*, friend.msg.*, couponNum.reward, friend.*, ranking.*, winner.*, notice.list*).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ApiSocial
	{
		public static void Register(Dictionary<string, ApiRoutes.Handler> h)
		{
			h["gift.msg.cnt"] = c =>
			{
				var info = c.World.MissionFlags(c.Me);
				info["gift_msg_cnt"] = c.World.LiveGifts(c.Me).Count();
				info["msgCnt"] = c.World.LiveNotes(c.Me).Count();
				return new JsonObject { ["info"] = info };
			};
			h["gift.msg.list"] = c => new JsonObject { ["info"] = new JsonObject { ["gift_msg_cnt"] = c.World.LiveGifts(c.Me).Count() }, ["receiveBonusList"] = GiftList(c.World, c.Me) };
			h["gift.get"] = c =>
			{
				// a gift still in the player's box whose time has run out: "close_ck"
				if (c.Me.Gifts.Any(g => g.Id == c.Int("id") && g.Expires <= c.World.Now)) throw new ApiError("close_ck");
				return GiftGet(c, c.World.LiveGifts(c.Me).Where(g => g.Id == c.Int("id")).ToList());
			};
			h["gift.get.all"] = c => GiftGet(c, c.World.LiveGifts(c.Me).ToList());
			h["friend.msg.list"] = NoteList;
			h["friend.msg.del"] = c => { if (c.Me.Notes.RemoveAll(n => n.Id == c.Int("id")) == 0) throw new ApiError("no_msg"); return NoteList(c); };
			h["friend.msg.del.all"] = c => { c.Me.Notes.Clear(); return NoteList(c); };
			h["couponNum.reward"] = CouponNum;

			h["ranking.my"] = c => Ranking(c.World, c.Me, c.World.Members.Values, c.World.TotalScore);
			h["ranking.my.sns"] = c => { c.Me.Fids = c.Str("fids") ?? c.Me.Fids; return new JsonObject { ["snsRanking"] = SnsRanking(c.World, c.Me) }; };
			h["ranking.fid.hp.send"] = c =>
			{
				var other = c.World.ByFid(c.Str("fid"));
				if (other == null || other.Id == c.Me.Id) throw new ApiError("no_fid");
				int left = SendHeart(c.World, c.Me, other, "fid:" + other.Fid);
				return new JsonObject { ["fid"] = other.Fid, ["leftTime"] = left };
			};
			h["ranking.stage"] = c =>
			{
				int stage = c.Int("stage");
				if (stage < 1 || stage > c.World.StageCount) throw new ApiError("bad_stage");
				// the player among the Facebook friends the request names (the popup shows their photos by fid)
				c.Me.Fids = c.Str("fids") ?? c.Me.Fids;
				var list = RankList(c.World, c.Me, SnsCircle(c.World, c.Me).Where(x => x.Fid != null), m => m.Score[stage - 1]);
				return new JsonObject { ["rankingList"] = list };
			};

			h["friend.list"] = c => new JsonObject
			{
				["friendCntMax"] = c.World.Tables.Int("friendCntMax"),
				["friendList"] = new JsonArray(c.Me.Friends.Where(c.World.Members.ContainsKey).Select(id => (JsonNode)FriendRow(c.World, c.Me, c.World.Members[id])).ToArray()),
			};
			h["friend.search"] = c =>
			{
				var other = FindOther(c);
				return new JsonObject { ["friend"] = Person(other) };
			};
			h["friend.invite"] = FriendInvite;
			h["friend.invite.accept"] = c =>
			{
				var other = Other(c);
				if (!c.Me.Invites.Remove(other.Id)) throw new ApiError("no_invite");
				CheckFriendCount(c.World, c.Me, other);
				c.Me.Friends.Add(other.Id); other.Friends.Add(c.Me.Id);
				return new JsonObject { ["ok"] = 1, ["inviteList"] = InviteList(c.World, c.Me) };
			};
			h["friend.invite.reject"] = c =>
			{
				var other = Other(c);
				if (!c.Me.Invites.Remove(other.Id)) throw new ApiError("no_invite");
				return new JsonObject { ["ok"] = 1 };
			};
			h["friend.invite.list"] = c => new JsonObject { ["inviteList"] = InviteList(c.World, c.Me) };
			h["friend.recommend.list"] = c => new JsonObject
			{
				["recommendList"] = new JsonArray(c.World.Members.Values
					.Where(x => x.Id != c.Me.Id && !c.Me.Friends.Contains(x.Id) && !x.Invites.Contains(c.Me.Id))
					.OrderByDescending(x => x.Id).Take(c.World.Tables.Int("recommendCnt")).Select(x => (JsonNode)Person(x)).ToArray()),
			};
			h["friend.remove"] = c =>
			{
				var other = Other(c);
				if (!c.Me.Friends.Remove(other.Id)) throw new ApiError("no_friend");
				other.Friends.Remove(c.Me.Id);
				return new JsonObject { ["ok"] = 1 };
			};
			h["friend.hp.send"] = c =>
			{
				var other = Other(c);
				if (!c.Me.Friends.Contains(other.Id)) throw new ApiError("no_friend");
				return new JsonObject { ["ok"] = 1, ["leftTime"] = SendHeart(c.World, c.Me, other, "pid:" + other.Id) };
			};

			h["winner.list"] = c => new JsonObject
			{
				// three strings a win, as the ticker and the winner list read them: nickname, masked phone, prize
				["winnerList"] = new JsonArray(c.World.Members.Values.SelectMany(m => m.Wins.SelectMany(w => new JsonNode[] { m.NickName, MaskedPhone((string)w["RECEIVERMOBILE"]), (string)w["msg"] })).ToArray()),
				["isSend"] = c.Me.Wins.Count > 0 ? 1 : 0,
			};
			h["winner.my"] = c => new JsonObject { ["winnerMyList"] = new JsonArray(c.Me.Wins.Select(w => w.DeepClone()).ToArray()) };
			h["notice.list"] = c => new JsonObject { ["noticeList"] = c.World.Tables["noticeList"].DeepClone() };
			h["notice.list.video"] = c =>
			{	// isVideoReward: 1 for a video this player was already rewarded for today (event.video.reward)
				var list = c.World.Tables["noticeListVideo"].DeepClone().AsArray();
				foreach (var v in list)
					v["isVideoReward"] = c.Me.Counter(ApiEvents.VideoKey(c.World, (string)v["eventIdSpecial"])) > 0 ? 1 : 0;
				return new JsonObject { ["noticeList"] = list };
			};
		}

		// ---- mailbox ----
		static JsonArray GiftList(World w, Member m)
		{
			return new JsonArray(w.LiveGifts(m).Select(g => (JsonNode)new JsonObject
			{
				["id"] = g.Id, ["title"] = g.Title, ["explain"] = g.Explain, ["gift"] = g.Kind, ["itemId"] = g.ItemId, ["gift_txt"] = g.Amount,
				["closedate"] = Math.Max(0, (int)(g.Expires - w.Now).TotalSeconds),
			}).ToArray());
		}

		static JsonObject GiftGet(Call c, List<Member.Gift> gifts)
		{
			var w = c.World; var m = c.Me;
			if (gifts.Count == 0) throw new ApiError("no_gift_msg", "받을 선물이 없습니다.");
			var flags = new Dictionary<string, int> { ["isCharacter"] = 0, ["isCoupon"] = 0, ["isSkill"] = 0, ["isHp"] = 0, ["isCoin"] = 0, ["isCashPoint"] = 0 };
			w.Refill(m);
			foreach (var g in gifts)
			{
				string kind = g.Kind.StartsWith("gt_") ? g.Kind.Substring(3) : g.Kind;
				if (kind == "skill") { w.Grant(m, "skill", g.Amount, g.ItemId); flags["isSkill"] = 1; }
				else if (kind == "character" || (g.ItemId > 1000 && g.ItemId < 2000)) { w.Grant(m, "character", 1, g.ItemId); flags["isCharacter"] = 1; }
				else
				{
					w.Grant(m, kind, g.Amount);
					string flag = kind == "hp" ? "isHp" : kind == "coin" ? "isCoin" : kind == "coupon" ? "isCoupon" : kind == "cashPointFree" || kind == "cashPoint" ? "isCashPoint" : null;
					if (flag != null) flags[flag] = 1;
				}
				m.Gifts.Remove(g);
			}
			var info = w.HpInfo(m);
			info["gift_msg_cnt"] = w.LiveGifts(m).Count();
			info["mainCoupon"] = m.MainCoupon; info["skill"] = m.SkillArray(); info["coin"] = m.Coin; info["cashPoint"] = m.CashPoint;
			var r = new JsonObject { ["info"] = info, ["receiveBonusList"] = GiftList(w, m), ["characterList"] = w.CharacterList(m) };
			foreach (var kv in flags) r[kv.Key] = kv.Value;
			return r;
		}

		static JsonObject NoteList(Call c)
		{
			var w = c.World;
			return new JsonObject
			{
				["info"] = new JsonObject { ["msgCnt"] = w.LiveNotes(c.Me).Count() },
				["msgList"] = new JsonArray(w.LiveNotes(c.Me).Select(n => (JsonNode)new JsonObject { ["id"] = n.Id, ["msg"] = n.Msg, ["closedate"] = Math.Max(0, (int)(n.Expires - w.Now).TotalSeconds) }).ToArray()),
			};
		}

		static JsonObject CouponNum(Call c)
		{
			var w = c.World; var m = c.Me;
			string num = (c.Str("couponNum") ?? "").Trim();
			var coupon = num == "" ? null : w.Tables["couponNums"][num];
			// no_couponNum: a number the server does not know (CErrorMsgMold.SetErrorMsgCouponNumReward)
			if (coupon == null) throw new ApiError("no_couponNum", "없는 쿠폰 번호입니다.");
			if (!m.Done.Add("couponNum:" + num)) throw new ApiError("already_do", "이미 사용한 쿠폰입니다.");
			w.AddGift(m, "쿠폰 보상", num, (string)coupon["gift"], (int)coupon["itemId"], (int)coupon["gift_txt"]);
			return new JsonObject { ["info"] = new JsonObject { ["gift_msg_cnt"] = w.LiveGifts(m).Count() } };
		}

		static string MaskedPhone(string phone)
		{
			phone = phone ?? "";
			return phone.Length < 7 ? "***" : phone.Substring(0, 3) + "-****-" + phone.Substring(phone.Length - 4);
		}

		// ---- hearts between friends ----
		static int SendHeart(World w, Member me, Member other, string key)
		{
			int wait = w.Tables.Int("heartSendSeconds");
			if (me.HeartSent.TryGetValue(key, out var at) && (w.Now - at).TotalSeconds < wait)
				throw new ApiError("limit_time", "아직 하트를 보낼 수 없습니다.");
			me.HeartSent[key] = w.Now;
			w.AddGift(other, "하트 선물", me.NickName + "님이 보낸 하트", "gt_hp", 0, 1);
			w.AddNote(other, "하트 선물|" + me.NickName + "님이 하트를 보냈습니다.");	// the game shows "title|body" (CMessageFactory.cs:160)
			return wait;
		}

		static int HeartLeft(World w, Member me, string key)
		{
			if (!me.HeartSent.TryGetValue(key, out var at)) return 0;
			return Math.Max(0, w.Tables.Int("heartSendSeconds") - (int)(w.Now - at).TotalSeconds);
		}

		// ---- friends ----
		public static string ZonePid(Member m) { return m.Zone + "_" + m.Id; }

		static Member Other(Call c)
		{
			string zp = c.Str("zone_otherId") ?? "";
			int cut = zp.LastIndexOf('_');
			if (cut < 0 || !int.TryParse(zp.Substring(cut + 1), out int id) || !c.World.Members.TryGetValue(id, out var other))
				throw new ApiError("no_zone_otherId");
			return other;
		}

		static JsonObject Person(Member m)
		{
			return new JsonObject { ["zone"] = m.Zone, ["pid"] = m.Id, ["zone_pid"] = ZonePid(m), ["nickName"] = m.NickName,
				["selectedCharacterId"] = m.SelectedCharacterId.ToString(), ["isDralelor"] = m.Characters.TryGetValue(m.SelectedCharacterId, out var h) && h.Level >= 10 ? 1 : 0 };
		}

		static JsonObject FriendRow(World w, Member me, Member f)
		{
			var p = Person(f);
			p["isConnect"] = w.Online.ContainsKey(f.Id) && f.IsOffline == 0 ? 1 : 0;
			p["leftTime"] = HeartLeft(w, me, "pid:" + f.Id);
			return p;
		}

		static JsonArray InviteList(World w, Member me)
		{
			return new JsonArray(me.Invites.Where(w.Members.ContainsKey).Select(id => (JsonNode)Person(w.Members[id])).ToArray());
		}

		static void CheckFriendCount(World w, Member me, Member other)
		{
			int max = w.Tables.Int("friendCntMax");
			if (me.Friends.Count >= max) throw new ApiError("limit_friendCnt", "친구 수가 가득 찼습니다.");
			if (other.Friends.Count >= max) throw new ApiError("limit_friendCntOther", "상대의 친구 수가 가득 찼습니다.");
		}

		/// <summary>The player a search or an invite names, with the reasons the game tells apart.</summary>
		static Member FindOther(Call c)
		{
			var me = c.Me;
			string nick = c.Str("nickName") ?? "";
			if (nick == "") throw new ApiError("no_nickName", "닉네임을 입력해 주세요.");
			var other = c.World.ByNick(nick);
			if (other == null) throw new ApiError("no_friend", "찾는 친구가 없습니다.");
			if (other.Id == me.Id) throw new ApiError("myself", "자신에게는 신청할 수 없습니다.");
			if (me.Friends.Contains(other.Id)) throw new ApiError("already_friend", "이미 친구입니다.");
			if (other.Invites.Contains(me.Id)) throw new ApiError("already_invite", "이미 신청했습니다.");
			return other;
		}

		static JsonObject FriendInvite(Call c)
		{
			var w = c.World; var me = c.Me;
			var other = FindOther(c);
			CheckFriendCount(w, me, other);
			other.Invites.Add(me.Id);
			return new JsonObject { ["ok"] = 1 };
		}

		// ---- rankings ----
		/// <summary>The player and the friends the ranking compares: Facebook friends (fids) and game friends.</summary>
		static List<Member> SnsCircle(World w, Member m)
		{
			var fids = new HashSet<string>((m.Fids ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
			return w.Members.Values.Where(x => x.Id == m.Id || m.Friends.Contains(x.Id) || (x.Fid != null && fids.Contains(x.Fid))).ToList();
		}

		static JsonArray RankList(World w, Member me, IEnumerable<Member> who, Func<Member, int> score)
		{
			var list = new JsonArray();
			int rank = 0;
			foreach (var x in w.RankedBy(who, score))
				list.Add(new JsonObject { ["rank"] = (++rank).ToString(), ["fid"] = x.Fid ?? "", ["nickName"] = x.NickName,
					["selectedCharacterId"] = x.SelectedCharacterId, ["score"] = score(x).ToString(), ["leftTime"] = x.Fid == null ? 0 : HeartLeft(w, me, "fid:" + x.Fid) });
			return list;
		}

		static JsonObject Ranking(World w, Member me, IEnumerable<Member> who, Func<Member, int> score)
		{
			var all = RankList(w, me, who, score);
			var mine = all.FirstOrDefault(r => (string)r["nickName"] == me.NickName);
			return new JsonObject
			{
				["rankingList"] = new JsonArray(all.Take(50).Select(n => n.DeepClone()).ToArray()),
				["my"] = new JsonArray(mine == null ? new JsonNode[0] : new[] { mine.DeepClone() }),
			};
		}

		/// <summary>LoginResult.snsRanking: the player among friends, by the sum of best stage scores.</summary>
		public static JsonObject SnsRanking(World w, Member m)
		{
			var circle = SnsCircle(w, m);
			var r = Ranking(w, m, circle, w.TotalScore);
			r["fidCnt"] = circle.Count(x => x.Fid != null && x.Id != m.Id);
			return r;
		}
	}
}
