// Stand-in for the game's own server: one socket.io client over Engine.IO v4, WebSocket transport only.
// Frames: "0{open}" handshake, "40" namespace connect → "40{sid}", "42[event,arg]" events, "2"/"3" ping/pong, "41" close.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class SocketConnection
	{
		public readonly string Sid = Guid.NewGuid().ToString("N").Substring(0, 20);
		public int Pid;
		public string NickName = "";
		public string Room;
		public JsonObject Data = new JsonObject();

		readonly WebSocket mWs;
		readonly Channel<string> mOut = Channel.CreateUnbounded<string>(new UnboundedChannelOptions { SingleReader = true });

		public SocketConnection(WebSocket ws)
		{
			mWs = ws;
		}

		/// <summary>Queues the event name with its one argument (an object, or a plain value).</summary>
		public void Emit(string ev, JsonNode arg = null)
		{
			var a = new JsonArray(ev);
			if (arg != null) a.Add(arg.DeepClone());
			Send("42" + a.ToJsonString(Json));
		}

		internal static readonly System.Text.Json.JsonSerializerOptions Json = new System.Text.Json.JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		void Send(string frame) { mOut.Writer.TryWrite(frame); }

		public async Task Run(ISocketHub hub, object gate, CancellationToken stop)
		{
			Send("0" + new JsonObject { ["sid"] = Sid, ["upgrades"] = new JsonArray(), ["pingInterval"] = 25000, ["pingTimeout"] = 20000, ["maxPayload"] = 1000000 }.ToJsonString());
			var writer = Task.Run(async () =>
			{
				await foreach (var frame in mOut.Reader.ReadAllAsync())
				{
					if (mWs.State != WebSocketState.Open) break;
					await mWs.SendAsync(Encoding.UTF8.GetBytes(frame), WebSocketMessageType.Text, true, CancellationToken.None);
				}
			});
			var pinger = Task.Run(async () =>
			{
				try
				{
					while (!stop.IsCancellationRequested && mWs.State == WebSocketState.Open)
					{
						await Task.Delay(25000, stop);
						Send("2");
					}
				}
				catch (OperationCanceledException) { }
			});
			bool connected = false;
			var buffer = new byte[64 * 1024];
			try
			{
				while (mWs.State == WebSocketState.Open)
				{
					var sb = new StringBuilder();
					WebSocketReceiveResult r;
					do
					{
						r = await mWs.ReceiveAsync(buffer, stop);
						if (r.MessageType == WebSocketMessageType.Close) break;
						sb.Append(Encoding.UTF8.GetString(buffer, 0, r.Count));
					} while (!r.EndOfMessage);
					if (r.MessageType == WebSocketMessageType.Close) break;
					string p = sb.ToString();
					if (p == "2") { Send("3"); continue; }
					if (p == "3" || p.Length == 0) continue;
					if (p.StartsWith("40"))
					{
						Send("40" + new JsonObject { ["sid"] = Sid }.ToJsonString());
						if (!connected) { connected = true; lock (gate) hub.Open(this); }
						continue;
					}
					if (p.StartsWith("41")) break;
					if (p.StartsWith("42"))
					{
						// 42[<ack id>]["event", arg]
						int i = 2;
						while (i < p.Length && char.IsDigit(p[i])) i++;
						JsonArray a;
						try { a = JsonNode.Parse(p.Substring(i)).AsArray(); } catch (Exception) { continue; }
						if (a.Count == 0) continue;
						string ev = a[0]?.ToString();
						JsonNode data = a.Count > 1 ? a[1] : null;
						Console.WriteLine("[server] socket " + Sid + " " + ev);
						lock (gate) hub.On(this, ev, data);
					}
				}
			}
			catch (OperationCanceledException) { }
			catch (WebSocketException) { }
			finally
			{
				if (connected) lock (gate) hub.Close(this);
				mOut.Writer.TryComplete();
				try { await writer; } catch (Exception) { }
				if (mWs.State == WebSocketState.Open || mWs.State == WebSocketState.CloseReceived)
					try { await mWs.CloseAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); } catch (Exception) { }
			}
		}

		/// <summary>A field of the event's object as text (numbers and strings alike).</summary>
		public static string Str(JsonNode data, string key)
		{
			var n = data is JsonObject o ? o[key] : null;
			return n == null ? "" : n.GetValueKind() == System.Text.Json.JsonValueKind.String ? (string)n : n.ToJsonString();
		}

		public static int Int(JsonNode data, string key)
		{
			return int.TryParse(Str(data, key), out int v) ? v : 0;
		}
	}
}
