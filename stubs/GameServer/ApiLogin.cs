// Stand-in for the game's own server: the API calls of the start and the account
// (get.url.asset, get.zone, nickName.check, user.join, user.login, user.sync, user.del, toggles, guest restore, net.get.url).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public static class ApiLogin
	{
		public static void Register(Dictionary<string, ApiRoutes.Handler> h)
		{
			h["get.url.asset"] = c => new JsonObject
			{
				["urlAssetBundle"] = c.BaseUrl + "/bundles/",
				["urlTerms"] = c.BaseUrl + "/terms/terms",
				["urlTermsPersonal"] = c.BaseUrl + "/terms/personal",
			};
			h["get.zone"] = Zone;
			h["nickName.check"] = c => { CheckNick(c.World, c.Str("nickName")); return new JsonObject { ["ok"] = 1 }; };
			h["user.join"] = Join;
			h["user.login"] = Login;
			h["user.sync"] = c => new JsonObject { ["info"] = c.World.HpInfo(c.Me) };
			h["user.del"] = c => { c.World.Members.Remove(c.Me.Id); c.Me.Tokens.Clear(); return new JsonObject(); };
			h["push.toggle"] = c => { c.Me.PushState = 1 - c.Me.PushState; return new JsonObject { ["info"] = new JsonObject { ["pushState"] = c.Me.PushState } }; };
			h["network.toggle"] = c => { c.Me.IsOffline = 1 - c.Me.IsOffline; return new JsonObject { ["info"] = new JsonObject { ["isOffline"] = c.Me.IsOffline } }; };
			h["guest.get.pw"] = GuestGetPw;
			h["guest.restore"] = GuestRestore;
			h["net.get.url"] = c =>
			{
				string ws = "ws" + c.BaseUrl.Substring(4);
				return new JsonObject
				{
					["urlNet"] = ws + "/room/socket.io/?EIO=4&transport=websocket",
					["urlNetChat"] = ws + "/chat/socket.io/?EIO=4&transport=websocket",
				};
			};
		}

		/// <summary>Which account a device or Facebook id belongs to: by uuid, by Facebook id, else the guest of this device.</summary>
		static Member Find(Call c)
		{
			var w = c.World;
			if (!string.IsNullOrEmpty(c.Str("uuid"))) return w.ByUuid(c.Str("uuid"));
			if (c.Str("idType") == "fid") return w.ByFid(c.Str("idValue"));
			return w.ByUdid(c.Str("udid"));
		}

		static JsonObject Zone(Call c)
		{
			var m = Find(c);
			if (m == null && c.Str("idType") == "fid" && (m = c.World.ByUdid(c.Str("udid"))) != null)
			{	// a Facebook id no one has, from a device with a guest: the guest is linked to it (settings, ID change)
				m.Fid = c.Str("idValue");
				m.Uuid = World.FacebookUuid(m);
			}
			if (m == null)	// a new player still gets the API address for the nickname check and the join
				throw new ApiError("no_member", null, new JsonObject { ["zone"] = Member.FirstZone, ["apiUrl"] = c.BaseUrl + "/api" });
			var info = new JsonObject();
			if (m.Uuid != null) info["uuid"] = m.Uuid;
			return new JsonObject
			{
				["zone"] = m.Zone,
				["apiUrl"] = c.BaseUrl + "/api",
				["upgradeUrl"] = c.BaseUrl + "/terms/upgrade",
				["info"] = info,
			};
		}

		static void CheckNick(World w, string nick)
		{
			if (string.IsNullOrWhiteSpace(nick)) throw new ApiError("no_nickName", "닉네임을 입력해 주세요.");
			int bytes = nick.Sum(ch => ch < 0x80 ? 1 : 2);	// the name field counts 16 bytes, a wide letter as 2
			if (bytes < 2 || bytes > 16) throw new ApiError("wrong_nickName", "닉네임은 2~16 Byte입니다.");
			if (!nick.All(char.IsLetterOrDigit)) throw new ApiError("bad_nickName", "사용할 수 없는 문자가 있습니다.");
			if (w.ByNick(nick) != null) throw new ApiError("already_nickName", "이미 사용 중인 닉네임입니다.");
		}

		static JsonObject Join(Call c)
		{
			var w = c.World;
			string fid = c.Str("idType") == "fid" ? c.Str("idValue") : null;
			if (string.IsNullOrEmpty(fid) && string.IsNullOrEmpty(c.Str("udid"))) throw new ApiError("no_udid");
			if (fid != null ? w.ByFid(fid) != null : w.ByUdid(c.Str("udid")) != null)
				throw new ApiError("already_do", "이미 가입된 계정입니다.");
			CheckNick(w, c.Str("nickName"));
			var m = w.Join(c.Str("nickName"), c.Str("udid"), fid);
			m.Tokens.Clear();
			c.Member = m;
			return LoginResult(c, m);
		}

		static JsonObject Login(Call c)
		{
			var m = Find(c);
			if (m == null) throw new ApiError("no_member");
			m.Tokens.Clear();	// an older session elsewhere now gets error_auth
			c.Member = m;
			m.Fids = c.Str("fids") ?? "";
			var w = c.World;
			var r = LoginResult(c, m);
			// Daily bonus: the first login of a day; the streak runs through the bonus list and starts over.
			var today = w.Now.Date;
			var list = w.Tables["loginBonus"]["list"].AsArray();
			if (m.LastBonusDay != today)
			{
				m.BonusDay = m.LastBonusDay == today.AddDays(-1) && m.BonusDay < list.Count ? m.BonusDay + 1 : 1;
				m.LastBonusDay = today;
				var gift = list[m.BonusDay - 1];
				w.Grant(m, (string)gift["giftType"], (int)gift["cnt"]);
				r["isDailyBonus"] = 1;
				r["daily"] = new JsonArray(new JsonObject { ["type"] = (string)gift["giftType"], ["cnt"] = (int)gift["cnt"] });
				r["info"] = w.Info(m);
			}
			r["day"] = m.BonusDay;
			r["loginBonus"] = LoginBonus(w, m);
			return r;
		}

		static JsonObject LoginBonus(World w, Member m)
		{
			var lb = w.Tables["loginBonus"];
			var list = new JsonArray();
			foreach (var g in lb["list"].AsArray())
				list.Add(new JsonObject { ["id"] = (int)g["id"], ["giftType"] = (string)g["giftType"], ["giftName"] = (string)g["giftName"], ["isDayCk"] = (int)g["id"] <= m.BonusDay ? 1 : 0 });
			return new JsonObject { ["list"] = list, ["urlPrize"] = (string)lb["urlPrize"] };
		}

		/// <summary>The whole LoginResult: the player's state and the tables.</summary>
		public static JsonObject LoginResult(Call c, Member m)
		{
			var w = c.World;
			var info = w.Info(m);
			var r = new JsonObject
			{
				["info"] = info,
				["tableList"] = w.Tables.TableList(w.CharacterTable(m), w.RobotTable(m)),
				["characterList"] = w.CharacterList(m),
				["snsRanking"] = ApiSocial.SnsRanking(w, m),
				["noticeList"] = w.Tables["noticeList"].DeepClone(),
				["notice2List"] = w.Tables["notice2List"].DeepClone(),
				["loginBonus"] = LoginBonus(w, m),
				["daily"] = new JsonArray(new JsonObject { ["type"] = "", ["cnt"] = 0 }),
				["isDailyBonus"] = 0,
				["day"] = m.BonusDay,
				["fidCntReward"] = w.Tables["fidCntReward"].DeepClone(),
				["limitLevel"] = w.Tables.Int("limitLevel"),
				["cafeUrl"] = c.BaseUrl + "/terms/cafe",
				["winnerMyUrl"] = c.BaseUrl + "/terms/winner",
			};
			return r;
		}

		static JsonObject GuestGetPw(Call c)
		{
			var other = c.World.ByNick(c.Str("nickName"));
			if (other == null || other.IsFacebook) throw new ApiError("no_guest", "해당 게스트 계정이 없습니다.");
			if (other == c.Member) throw new ApiError("overlap_nickName", "본인의 닉네임을 입력하셨습니다.");
			if (string.IsNullOrEmpty(other.Email)) throw new ApiError("no_email", "등록된 이메일이 없습니다.");
			other.Pw = new Random().Next(100000, 999999).ToString();
			string e = other.Email;
			Console.WriteLine("[server] mail to " + e + ": password for " + other.NickName + " is " + other.Pw);	// the e-mail the password goes out in
			int at = e.IndexOf('@');
			string hint = at > 1 ? e.Substring(0, 2) + new string('*', at - 2) + e.Substring(at) : e;
			return new JsonObject { ["ok"] = 1, ["emailHint"] = hint };
		}

		/// <summary>Moves the guest account named to this device: the caller's device now logs into it.</summary>
		static JsonObject GuestRestore(Call c)
		{
			var other = c.World.ByNick(c.Str("nickName"));
			if (other == null || other.IsFacebook) throw new ApiError("no_guest", "해당 게스트 계정이 없습니다.");
			if (other == c.Member) throw new ApiError("overlap_nickName", "본인의 닉네임을 입력하셨습니다.");
			if (string.IsNullOrEmpty(other.Pw) || other.Pw != c.Str("pw")) throw new ApiError("wrong_pw", "비밀번호가 틀렸습니다.");
			other.Udid = c.Me.Udid;
			c.Me.Udid = null;
			other.Pw = "";
			return new JsonObject { ["ok"] = 1 };
		}
	}
}
