namespace SocketIO_Gameroom
{

    // ReSharper disable once InconsistentNaming
    public enum EnginePacketType
    {
        /// <summary>
        /// Same values as SocketIO.EnginePacketType but a distinct type; converting between the two
        /// needs a cast.
        /// </summary>
        UNKNOWN = -1,

        OPEN = 0,
        CLOSE = 1,
        PING = 2,
        PONG = 3,
        MESSAGE = 4, //CAUTION!!! There's no MESSAGE packet type defined in official engine.io protocol
        UPGRADE = 5,
        NOOP = 6
    }
}
