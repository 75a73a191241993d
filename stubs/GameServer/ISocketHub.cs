// Stand-in for the game's own server: what a socket.io endpoint does with its connections' events.
using System.Text.Json.Nodes;

namespace GameServer
{
	public interface ISocketHub
	{
		void Open(SocketConnection c);
		void On(SocketConnection c, string ev, JsonNode data);
		void Close(SocketConnection c);
	}
}
