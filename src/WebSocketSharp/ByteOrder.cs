/*
 * Two byte orders, Little then Big, stored as a byte.
 */
namespace WebSocketSharp
{
	public enum ByteOrder : byte
	{
		Little,
		Big
	}
}
