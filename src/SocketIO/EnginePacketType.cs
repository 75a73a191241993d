namespace SocketIO
{

    // ReSharper disable once InconsistentNaming
    public enum EnginePacketType
    {
        UNKNOWN = -1,

        /// <summary>
        /// These values equal the single-digit packet types used on the wire, so they must not
        /// change.
        /// </summary>
        OPEN = 0,
        CLOSE = 1,
        PING = 2,
        PONG = 3,
        MESSAGE = 4, //CAUTION!!! There's no MESSAGE packet type defined in official engine.io protocol
        UPGRADE = 5,
        NOOP = 6
    }
}
