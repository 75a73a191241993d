namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the compression method used to compress a message.
  /// </summary>
  /// <remarks>
  /// This enumeration type supports the following extensions:
  /// <see href="http://tools.ietf.org/html/rfc7692">
  /// Compression Extensions for WebSocket</see>.
  /// </remarks>
  public enum CompressionMethod : byte
  {
    /// <summary>
    /// Equivalent to the client offers the permessage-deflate.
    /// Or the server has accepted the permessage-deflate offered from the client.
    /// </summary>
    None,
    /// <summary>
    /// Equivalent to the server has accepted the permessage-deflate offered from the client.
    /// </summary>
    Deflate
  }
}
