namespace WebSocketSharp
{
  /// <summary>
  /// Indicates the status codes for the WebSocket connection close.
  /// </summary>
  /// <remarks>
  /// The close status codes are defined in
  /// <see href="http://tools.ietf.org/html/rfc6455#section-7.4">
  /// Section 7.4</see> of RFC 6455.
  /// </remarks>
  public enum CloseStatusCode : ushort
  {
    /// <summary>
    /// Equivalent to close status 1000. Indicates normal close intended.
    /// </summary>
    Normal = 1000,
    /// <summary>
    /// Equivalent to close status 1001. Indicates the endpoint is going away.
    /// </summary>
    Away = 1001,
    /// <summary>
    /// Equivalent to close status 1002. Indicates the connection is closed due to a protocol error.
    /// </summary>
    ProtocolError = 1002,
    /// <summary>
    /// Equivalent to close status 1003. Indicates an endpoint violated its endpoint type.
    /// Or, indicates an endpoint is terminating the connection due to the receipt of
    /// data of a type that the endpoint cannot accept.
    /// </summary>
    IncorrectData = 1003,
    /// <summary>
    /// Equivalent to close status 1004.
    /// Still undefined. A Reserved value.
    /// </summary>
    Undefined = 1004,
    /// <summary>
    /// Equivalent to close status 1005. Indicates that no close status code is present.
    /// </summary>
    NoStatusCode = 1005,
    /// <summary>
    /// Equivalent to close status 1006.
    /// Indicates that the connection is closed abnormally.
    /// </summary>
    Abnormal = 1006,
    /// <summary>
    /// Equivalent to close status 1007.
    /// Indicates an endpoint is terminating the connection due to the receipt of a message,
    /// due to the receipt of a message that includes data that are not consistent in a message.
    /// </summary>
    InconsistentData = 1007,
    /// <summary>
    /// Equivalent to close status 1008. Indicates that an endpoint is terminating the connection
    /// due to the receipt of a message that violates its policy.
    /// </summary>
    PolicyViolation = 1008,
    /// <summary>
    /// Equivalent to close status 1009. Indicates the connection is closed
    /// due to the receipt of a message too big for the acceptable size.
    /// </summary>
    TooBig = 1009,
    /// <summary>
    /// Equivalent to close status 1010.
    /// Indicates a client terminates the connection due to the fact that
    /// the server didn't return any extensions that the client requires.
    /// </summary>
    IgnoreExtension = 1010,
    /// <summary>
    /// Equivalent to close status 1011.
    /// Indicates a server terminates the connection due to an unexpected condition.
    /// </summary>
    ServerError = 1011,
    /// <summary>
    /// Equivalent to close status 1015. Still reserved. Indicates the connection is closed
    /// due to a failure to perform TLS handshake.
    /// </summary>
    TlsHandshakeFailure = 1015
  }
}
