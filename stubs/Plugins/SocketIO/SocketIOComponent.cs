// Stand-in for the Unity socket.io client plug-in (SocketIO.SocketIOComponent): the lobby socket
// (see SocketIOBehaviour).
namespace SocketIO
{
    public class SocketIOComponent : SocketIOBehaviour<SocketIOEvent>
    {
        public SocketIOComponent() : base((name, data) => new SocketIOEvent(name, data))
        {
        }
    }
}
