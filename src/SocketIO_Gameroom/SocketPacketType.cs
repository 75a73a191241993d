namespace SocketIO_Gameroom
{
    // ReSharper disable once InconsistentNaming
    public enum SocketPacketType
    {
        /// <summary>
        /// Same values as SocketIO.SocketPacketType but a distinct type; converting between the two
        /// needs a cast.
        /// </summary>
        UNKNOWN = -1,

        CONNECT = 0,
        DISCONNECT = 1,
        EVENT = 2,
        ACK = 3,
        ERROR = 4,
        BINARY_EVENT = 5,
        BINARY_ACK = 6,
        CONTROL = 7 //CAUTION!!! not defined CONTROL type even in "Draft strategies" of socket.io protocol
    }
}
