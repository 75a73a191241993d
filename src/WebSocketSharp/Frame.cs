/*
 * One-bit WebSocket frame header flags, FIN, RSV and MASK, each 0 or 1.
 */
namespace WebSocketSharp
{
	internal enum Fin : byte
	{
		More = 0,
		Final = 1
	}

	internal enum Rsv : byte
	{
		Off = 0,
		On = 1
	}

	internal enum Mask : byte
	{
		Unmask = 0,
		Mask = 1
	}
}
