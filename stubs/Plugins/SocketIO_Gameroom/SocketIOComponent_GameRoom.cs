// Stand-in for the Unity socket.io client plug-in (SocketIO_Gameroom.SocketIOComponent_GameRoom, the
// plug-in's second copy): the game room socket (see SocketIO.SocketIOBehaviour).
namespace SocketIO_Gameroom
{
    public class SocketIOComponent_GameRoom : SocketIO.SocketIOBehaviour<SocketIOEvent>
    {
        public SocketIOComponent_GameRoom() : base((name, data) => new SocketIOEvent(name, data))
        {
        }
    }
}
