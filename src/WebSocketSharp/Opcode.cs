namespace WebSocketSharp
{
	/// <summary>Opcodes.</summary>
	public enum Opcode : byte
	{
		/// <summary>Specifies a continuation frame.</summary>
		Cont = 0x0,
		/// <summary>Specifies a text frame.</summary>
		Text = 0x1,
		/// <summary>Specifies a binary frame.</summary>
		Binary = 0x2,
		/// <summary>Specifies a connection close frame.</summary>
		Close = 0x8,
		/// <summary>Specifies a ping frame.</summary>
		Ping = 0x9,
		/// <summary>Specifies a pong frame.</summary>
		Pong = 0xa
	}
}
