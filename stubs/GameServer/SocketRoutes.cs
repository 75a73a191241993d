// Stand-in for the game's own server: the two socket.io endpoints, /chat/socket.io/ (lobby) and
// /room/socket.io/ (game room), Engine.IO v4 over WebSocket only.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
	public static class SocketRoutes
	{
		public static void Map(WebApplication app, World world)
		{
			var lobby = new LobbyHub(world);
			var room = new RoomHub(world);
			app.Use(async (ctx, next) =>
			{
				string path = ctx.Request.Path.Value ?? "";
				ISocketHub hub = path.StartsWith("/chat/socket.io") ? lobby : path.StartsWith("/room/socket.io") ? room : null;
				if (hub == null)
				{
					await next();
					return;
				}
				if (!ctx.WebSockets.IsWebSocketRequest)
				{
					// Polling is not offered: the client uses the WebSocket transport only.
					ctx.Response.StatusCode = 400;
					await ctx.Response.WriteAsync("{\"code\":3,\"message\":\"Bad request\"}");
					return;
				}
				using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
				var conn = new SocketConnection(ws);
				await conn.Run(hub, world.Lock, ctx.RequestAborted);
			});
		}
	}
}
