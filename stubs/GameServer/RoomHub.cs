// Stand-in for the game's own server: the game-room socket. A host creates a room, the invited player
// joins it, both get ready, start and go; health syncs are relayed to the other side; the first
// gameSave ends the game with each side's result; leaving tells the other side.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class RoomHub : ISocketHub
	{
		sealed class Room
		{
			public string No;
			public int GameMode;
			public string Item = "";
			public readonly List<SocketConnection> Players = new List<SocketConnection>();
			public readonly List<SocketConnection> Left = new List<SocketConnection>(); // left a started game: settled at its end
			public readonly HashSet<string> Started = new HashSet<string>(), Go = new HashSet<string>();
			public readonly Dictionary<string, int> Health = new Dictionary<string, int>();
			public bool Over;
		}

		readonly World mWorld;
		readonly Dictionary<string, Room> mRooms = new Dictionary<string, Room>();
		int mNextRoom = 100;

		public RoomHub(World world) { mWorld = world; }

		public void Open(SocketConnection c)
		{
			c.Emit("connected", JsonValue.Create(c.Sid));
		}

		public void Close(SocketConnection c)
		{
			if (c.Room == null || !mRooms.TryGetValue(c.Room, out var room)) return;
			room.Players.Remove(c);
			if (room.Started.Contains(c.Sid) && !room.Over) room.Left.Add(c);
			foreach (var o in room.Players)
				o.Emit("roomLeave", new JsonObject { ["id"] = c.Sid, ["nickName"] = c.NickName, ["room"] = room.No });
			if (room.Players.Count == 0) mRooms.Remove(room.No);
		}

		static SocketConnection OtherIn(Room room, SocketConnection c) { return room.Players.FirstOrDefault(p => p != c); }

		public void On(SocketConnection c, string ev, JsonNode data)
		{
			mRooms.TryGetValue(c.Room ?? "", out var room);
			switch (ev)
			{
				case "ping1":
					c.Emit("pong1");
					break;
				case "roomCreate":
				{
					room = new Room { No = (mNextRoom++).ToString(), GameMode = SocketConnection.Int(data, "gameMode"), Item = SocketConnection.Str(data, "item") };
					Enter(c, room, data);
					mRooms[room.No] = room;
					c.Emit("roomCreate", new JsonObject { ["id"] = c.Sid, ["nickName"] = c.NickName, ["room"] = room.No });
					break;
				}
				case "roomJoin":
				{
					string no = SocketConnection.Str(data, "room");
					if (!mRooms.TryGetValue(no, out room) || room.Players.Count != 1)
					{
						c.Emit("msgBox", new JsonObject { ["reason"] = "error", ["msg"] = "방이 없거나 가득 찼습니다." });
						break;
					}
					var host = room.Players[0];
					Enter(c, room, data);
					host.Emit("roomJoin", new JsonObject
					{
						["id"] = c.Sid, ["nickName"] = c.NickName, ["room"] = room.No, ["gameMode"] = room.GameMode,
						["grade"] = SocketConnection.Int(data, "grade"), ["rank"] = SocketConnection.Int(data, "rank"), ["score"] = SocketConnection.Int(data, "score"),
						["selectedCharacterId"] = SocketConnection.Int(data, "selectedCharacterId"), ["isDralelor"] = SocketConnection.Int(data, "isDralelor"),
					});
					var other = new JsonObject
					{
						["id"] = host.Sid, ["nickName"] = host.NickName, ["room"] = room.No,
						["grade"] = SocketConnection.Int(host.Data, "grade"), ["rank"] = SocketConnection.Int(host.Data, "rank"), ["score"] = SocketConnection.Str(host.Data, "score"),
						["selectedCharacterId"] = SocketConnection.Int(host.Data, "selectedCharacterId"), ["isDralelor"] = SocketConnection.Int(host.Data, "isDralelor"),
						["stage_skill"] = SocketConnection.Str(host.Data, "stage_skill"),
					};
					foreach (var k in new[] { "id", "stage", "type", "time", "hp", "cnt", "gravity", "blockType", "moveBonus", "timeBonus", "timer" })
						other["stage_" + k] = SocketConnection.Int(host.Data, "stage_" + k);
					c.Emit("roomJoinOther", other);
					foreach (var p in room.Players)
						p.Emit("gameReady", new JsonObject { ["gameMode"] = room.GameMode, ["room"] = room.No });
					break;
				}
				case "gameStart":
					if (room == null) break;
					room.Started.Add(c.Sid);
					if (room.Started.Count == room.Players.Count)
						foreach (var p in room.Players)
						{
							mWorld.Members.TryGetValue(p.Pid, out var m);
							var hp = m == null ? new JsonObject { ["hp"] = 0, ["hpRefillTimeLeft"] = 0 } : mWorld.HpInfo(m);
							p.Emit("gameStart", new JsonObject { ["hp"] = (int)hp["hp"], ["hpRefillTimeLeft"] = (int)hp["hpRefillTimeLeft"] });
						}
					break;
				case "gameGo":
					if (room == null) break;
					room.Go.Add(c.Sid);
					if (room.Go.Count == room.Players.Count)
						foreach (var p in room.Players)
							p.Emit("gameGo", new JsonObject { ["gameMode"] = room.GameMode, ["room"] = int.Parse(room.No) });
					break;
				case "gameSync":
				{
					if (room == null) break;
					var o = OtherIn(room, c);
					int health = SocketConnection.Int(data, "health"), healthOther = SocketConnection.Int(data, "healthOther");
					room.Health[c.Sid] = health;
					if (o != null) room.Health[o.Sid] = healthOther;
					o?.Emit("gameSync", new JsonObject
					{
						["id"] = c.Sid, ["nickName"] = c.NickName, ["score"] = SocketConnection.Int(data, "score"),
						["health"] = healthOther, ["healthOther"] = health,
						["isHelperOther"] = SocketConnection.Int(data, "isHelper"), ["obstacleTypeOther"] = SocketConnection.Int(data, "obstacleType"),
						["timer"] = SocketConnection.Int(data, "timer"),
					});
					break;
				}
				case "gameSave":
					if (room == null || room.Over) break;
					room.Over = true;
					EndGame(room);
					break;
			}
		}

		void Enter(SocketConnection c, Room room, JsonNode data)
		{
			c.Room = room.No;
			c.Pid = SocketConnection.Int(data, "pid");
			c.NickName = SocketConnection.Str(data, "nickName");
			c.Data = data is JsonObject o ? o.DeepClone().AsObject() : new JsonObject();
			room.Players.Add(c);
		}

		/// <summary>Each side's result from the last synced health: more health left wins. In a friend battle
		/// (gameMode 0) the winner takes the stake named in item ("gt_coin,100"); a rank battle (gameMode 1) moves the points.</summary>
		void EndGame(Room room)
		{
			var ng = mWorld.Tables["netGame"];
			int change = (int)ng["scoreChange"];
			var stake = room.Item.Split(',');
			int stakeCnt = stake.Length > 1 && int.TryParse(stake[1], out int s) ? s : 0;
			string stakeType = stake[0];
			foreach (var p in room.Players.Concat(room.Left).ToList())
			{
				var o = room.Players.Concat(room.Left).FirstOrDefault(x => x != p);
				int mine = room.Health.TryGetValue(p.Sid, out int h1) ? h1 : 0;
				int theirs = o != null && room.Health.TryGetValue(o.Sid, out int h2) ? h2 : 0;
				// win: 1 won, 0 draw, -1 lost (who left lost); coin and cashPoint are the totals after the stake
				int result = o == null ? 1 : room.Left.Contains(p) ? -1 : room.Left.Contains(o) ? 1 : System.Math.Sign(mine - theirs);
				mWorld.Members.TryGetValue(p.Pid, out var m);
				if (room.GameMode == 0 && m != null && stakeCnt > 0)
				{
					int delta = result * stakeCnt;
					if (stakeType == "gt_coin") m.Coin = System.Math.Max(0, m.Coin + delta);
					else if (stakeType == "gt_cashPointFree") m.CashPoint = System.Math.Max(0, m.CashPoint + delta);
				}
				int coin = m == null ? 0 : m.Coin, cash = m == null ? 0 : m.CashPoint;
				int score = m == null ? 0 : m.NetScore + result * change;
				var ranked = mWorld.RankedBy(mWorld.Members.Values, x => x == m ? score : x.NetScore);
				int gradeBefore = m == null ? 0 : ApiEvents.Grade(mWorld, m.NetScore);
				if (room.GameMode == 1 && m != null) m.NetScore = score; // a rank battle's points (the client saves none itself)
				if (room.Left.Contains(p)) continue;
				p.Emit("gameSave", new JsonObject
				{
					["gameMode"] = room.GameMode, ["item"] = room.Item, ["coin"] = coin, ["cashPoint"] = cash,
					["scoreChange"] = result == 0 ? 0 : change, ["score"] = score, ["rank"] = m == null ? 0 : ranked.IndexOf(m) + 1,
					["grade"] = ApiEvents.Grade(mWorld, score), ["gradeChange"] = m == null ? 0 : ApiEvents.Grade(mWorld, score) - gradeBefore, ["win"] = result,
				});
			}
			foreach (var p in room.Players)
				p.Emit("gameEnd", new JsonObject { ["room"] = room.No });
		}
	}
}
