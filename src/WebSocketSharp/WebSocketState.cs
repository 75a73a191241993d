namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the state of a WebSocket connection.
  /// </summary>
  /// <remarks>
  /// The values of this enumeration are defined in
  /// <see href="http://tools.ietf.org/html/rfc6455#section-4.1">Section 4.1</see>
  /// -<see href="http://tools.ietf.org/html/rfc6455#section-4.2.2">4.2.2</see>
  /// and <see href="http://tools.ietf.org/html/rfc6455#section-7.1.3">7.1.3</see> of RFC 6455.
  /// </remarks>
  public enum WebSocketState : ushort
  {
    /// <summary>
    /// Indicates that the WebSocket connection has not yet been established.
    /// </summary>
    Connecting,
    /// <summary>
    /// Indicates that the WebSocket connection has been established
    /// and the communication is possible.
    /// </summary>
    Open,
    /// <summary>
    /// Indicates that the WebSocket connection is going to be closed.
    /// </summary>
    Closing,
    /// <summary>
    /// Indicates that the WebSocket connection has been closed or could not be established.
    /// </summary>
    Closed
  }
}
