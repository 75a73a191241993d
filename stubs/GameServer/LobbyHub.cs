// Stand-in for the game's own server: the lobby ("chat") socket. Presence (connected), the lobby
// ping/pong between two players, battle invitations and their rejection/cancel, and the battle room list.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class LobbyHub : ISocketHub
	{
		readonly World mWorld;
		readonly Dictionary<string, SocketConnection> mBySid = new Dictionary<string, SocketConnection>();
		readonly List<JsonObject> mRooms = new List<JsonObject>();
		int mNextRoom = 1;

		public LobbyHub(World world) { mWorld = world; }

		public void Open(SocketConnection c)
		{
			mBySid[c.Sid] = c;
			c.Emit("connected", JsonValue.Create(c.Sid));
		}

		public void Close(SocketConnection c)
		{
			mBySid.Remove(c.Sid);
			if (c.Pid != 0 && mWorld.Online.TryGetValue(c.Pid, out var sid) && sid == c.Sid)
				mWorld.Online.Remove(c.Pid);
			mRooms.RemoveAll(r => (string)r["hostSid"] == c.Sid);
		}

		SocketConnection Other(JsonNode data)
		{
			return mBySid.TryGetValue(SocketConnection.Str(data, "socketIdOther"), out var o) ? o : null;
		}

		public void On(SocketConnection c, string ev, JsonNode data)
		{
			switch (ev)
			{
				case "ping1":
					c.Emit("pong1");
					break;
				case "connected":
					c.Pid = SocketConnection.Int(data, "pid");
					c.NickName = SocketConnection.Str(data, "nickName");
					if (c.Pid != 0) mWorld.Online[c.Pid] = c.Sid;
					break;
				case "isLobbyPing":
				{
					var o = Other(data);
					if (o == null) c.Emit("isLobbyPong", new JsonObject { ["isLobby"] = 0 });
					else o.Emit("isLobbyPing", new JsonObject { ["socketIdOther"] = c.Sid });
					break;
				}
				case "isLobbyPong":
					Other(data)?.Emit("isLobbyPong", new JsonObject { ["isLobby"] = SocketConnection.Int(data, "isLobby") });
					break;
				case "inviteRoom":
				{
					var o = Other(data);
					if (o == null)
					{
						c.Emit("msgBox", new JsonObject { ["reason"] = "no_connect", ["msg"] = "상대가 접속 중이 아닙니다." });
						break;
					}
					o.Emit("inviteRoom", new JsonObject
					{
						["socketIdOther"] = c.Sid, ["room"] = SocketConnection.Str(data, "room"), ["item"] = SocketConnection.Str(data, "item"),
						["nickName"] = SocketConnection.Str(data, "nickName"), ["gameMode"] = SocketConnection.Int(data, "gameMode"),
						["grade"] = SocketConnection.Int(data, "grage") + SocketConnection.Int(data, "grade"), ["rank"] = SocketConnection.Int(data, "rank"),
						["missionType"] = SocketConnection.Str(data, "missionType"),
					});
					break;
				}
				case "rejectRoom":
					Other(data)?.Emit("rejectRoom", new JsonObject { ["msg"] = SocketConnection.Str(data, "nickName") + "님이 초대를 거절했습니다." });
					break;
				case "inviteRoomCancel":
					Other(data)?.Emit("inviteRoomCancel", new JsonObject { ["socketIdOther"] = c.Sid });
					break;
				case "battleRoomList":
					c.Emit("battleRoomList", RoomList());
					break;
				case "createBattleRoom":
				{
					var room = new JsonObject
					{
						["roomNo"] = (mNextRoom++).ToString(), ["hostNickName"] = SocketConnection.Str(data, "nickName"),
						["battleMode"] = SocketConnection.Str(data, "battleMode"), ["missionType"] = SocketConnection.Str(data, "missionType"),
						["giftType"] = SocketConnection.Str(data, "giftType"), ["giftCnt"] = SocketConnection.Str(data, "giftCnt"),
						["state"] = "ready", ["totPlayerCnt"] = SocketConnection.Str(data, "totPlayerCnt"), ["curPlayerCnt"] = "1",
						["hostSid"] = c.Sid,
					};
					mRooms.Add(room);
					var ans = Public(room);
					ans["slots"] = new JsonArray(new JsonObject { ["state"] = "host", ["pid"] = SocketConnection.Str(data, "pid"), ["socketId"] = c.Sid,
						["nickName"] = SocketConnection.Str(data, "nickName"), ["regTime"] = mWorld.Now.ToString("yyyy-MM-dd HH:mm:ss") });
					c.Emit("createBattleRoom", ans);
					foreach (var other in mBySid.Values.Where(x => x != c))
						other.Emit("battleRoomList", RoomList());
					break;
				}
			}
		}

		static JsonObject Public(JsonObject room)
		{
			var r = room.DeepClone().AsObject();
			r.Remove("hostSid");
			return r;
		}

		JsonObject RoomList()
		{
			return new JsonObject { ["rooms"] = new JsonArray(mRooms.Select(r => (JsonNode)Public(r)).ToArray()) };
		}
	}
}
