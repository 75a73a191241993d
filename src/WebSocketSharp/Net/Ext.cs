namespace WebSocketSharp.Net {
  /// <summary>
  /// Indicates the type of authentication scheme used for the HTTP authentication.
  /// </summary>
  [System.Flags]
  public enum AuthenticationSchemes {
	/// <summary>
	///  No authentication is allowed.
	/// </summary>
	None,
	/// <summary>
	///  Specifies digest authentication.
	/// </summary>
	Digest = 1,

	/// <summary>
	///  Specifies basic authentication.
	/// </summary>
	Basic = 8,

	/// <summary>
	///  Specifies anonymous authentication.
	/// </summary>
	Anonymous = 0x8000
  }

}

namespace WebSocketSharp.Net
{

	/// <summary>Indicates the types of a special HTTP header.</summary>
	/// <remarks>
	/// <para>
	/// This enumeration has two flags and <see cref="HttpHeaderType.Restricted"/>
	/// and <see cref="HttpHeaderType.MultiValue"/>. The chart below shows the relationship
	/// between those flags and the members of this enumeration.
	/// </para>
	/// <para>
	/// </para>
	/// <list type="table">
	///   <listheader>
	///     <term>Member</term>
	///     <term>Restricted</term>
	///     <term>MultiValue</term>
	///   </listheader>
	///   <item>
	///     <term>Unspecified</term>
	///     <term>No</term>
	///     <term>No</term>
	///   </item>
	///   <item>
	///     <term>Request</term>
	///     <term>Yes</term>
	///     <term>No</term>
	///   </item>
	///   <item>
	///     <term>Response</term>
	///     <term>Yes</term>
	///     <term>No</term>
	///   </item>
	///   <item>
	///     <term>Restricted</term>
	///     <term>Yes</term>
	///     <term>No</term>
	///   </item>
	///   <item>
	///     <term>MultiValue</term>
	///     <term>No</term>
	///     <term>Yes</term>
	///   </item>
	///   <item>
	///     <term>MultiValueInRequest</term>
	///     <term>No</term>
	///     <term>Yes</term>
	///   </item>
	///   <item>
	///     <term>MultiValueInResponse</term>
	///     <term>No</term>
	///     <term>Yes</term>
	///   </item>
	/// </list>
	/// </remarks>
	[System.Flags]
  internal enum HttpHeaderType {
	/// <summary>
	/// Indicates the unspecified.
	/// </summary>
	Unspecified = 0,

	/// <summary>
	/// Indicates the request header.
	/// </summary>
	Request = 1,

	/// <summary>
	/// Indicates the response header.
	/// </summary>
	Response = 1 << 1,

	/// <summary>
	/// Indicates the restricted header.
	/// </summary>
	Restricted = 1 << 2,

	/// <summary>
	/// Indicates the multi-value header.
	/// </summary>
	MultiValue = 1 << 3,

	/// <summary>
	/// Indicates the multi-value request header.
	/// </summary>
	MultiValueInRequest = 1 << 4,

	/// <summary>
	/// Indicates the multi-value response header.
	/// </summary>
	MultiValueInResponse = 1 << 5
  }
}
