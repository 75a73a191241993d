// Stand-in for the game's own server: one player's state (guest by device id, or by Facebook id).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Member
	{
		public class Gift { public int Id; public string Title, Explain, Kind; public int ItemId, Amount; public DateTime Expires; }
		public class Note { public int Id; public string Msg; public DateTime Expires; }
		public class Hero { public int Level = 1, Exp; }

		public int Id;
		public string Uuid, Udid, Fid, Fids = "", NickName, Email = "", Phone = "", Pw = "";
		public int Coin, CashPoint, MainCoupon, Hp;
		public DateTime HpSince;
		public int SelectedCharacterId, CurrentLevel = 1, ChallengeLevel = 1, PushState = 1, IsOffline;
		public SortedDictionary<int, Hero> Characters = new SortedDictionary<int, Hero>();
		public SortedDictionary<int, int> Skills = new SortedDictionary<int, int>();
		public int[] Slots = new int[5];
		public List<int> Collect = new List<int>();
		public int[] Score, Star;
		public List<Gift> Gifts = new List<Gift>();
		public List<Note> Notes = new List<Note>();
		public HashSet<int> Friends = new HashSet<int>(), Invites = new HashSet<int>();
		public Dictionary<string, DateTime> HeartSent = new Dictionary<string, DateTime>();
		public Dictionary<string, int> Counters = new Dictionary<string, int>();
		public HashSet<string> Done = new HashSet<string>();
		public DateTime LastBonusDay = DateTime.MinValue;
		public int BonusDay;
		public int EventScore, NetScore = 1000, NetWins, MegaArea, CouponEntries, SpecialEntries;
		public double EventTime;
		public Dictionary<int, int> MegaScores = new Dictionary<int, int>();
		public JsonObject NetGame;
		public int VideoViews;
		public List<JsonObject> Wins = new List<JsonObject>();
		public readonly List<string> Tokens = new List<string>();
		public const string FirstZone = "z1";
		public string Zone = FirstZone;

		public bool IsFacebook { get { return !string.IsNullOrEmpty(Fid); } }

		/// <summary>Issues a new session token; the last few stay valid (the client sends requests side by side).</summary>
		public string NewToken()
		{
			string t = Guid.NewGuid().ToString("N");
			Tokens.Add(t);
			if (Tokens.Count > 32)
				Tokens.RemoveAt(0);
			return t;
		}

		/// <summary>Adds the hearts earned since HpSince.</summary>
		public void Refill(DateTime now, int hpMax, int refillSeconds)
		{
			if (Hp >= hpMax) { HpSince = now; return; }
			int earned = (int)((now - HpSince).TotalSeconds / refillSeconds);
			if (earned <= 0) return;
			Hp = Math.Min(hpMax, Hp + earned);
			HpSince = Hp >= hpMax ? now : HpSince.AddSeconds(earned * refillSeconds);
		}

		public int HpRefillTimeLeft(DateTime now, int hpMax, int refillSeconds)
		{
			if (Hp >= hpMax) return 0;
			return Math.Max(0, refillSeconds - (int)(now - HpSince).TotalSeconds);
		}

		/// <summary>info.skill: id, count pairs of the skills held; a used-up one stays at 0 (its slot keeps it: the game tests 0 &lt; mCount).</summary>
		public JsonArray SkillArray()
		{
			var a = new JsonArray();
			foreach (var kv in Skills) { a.Add(kv.Key); a.Add(kv.Value); }
			return a;
		}

		public JsonArray CollectArray()
		{
			return new JsonArray(Collect.Select(c => (JsonNode)c).ToArray());
		}

		public JsonObject MapData(int level)
		{
			return new JsonObject { ["level"] = level, ["score"] = Score[level - 1], ["star"] = Star[level - 1], ["isLock"] = level <= ChallengeLevel ? 0 : 1 };
		}

		public int Counter(string key) { return Counters.TryGetValue(key, out int v) ? v : 0; }
		public void Count(string key, int n) { Counters[key] = Counter(key) + n; }
	}
}
