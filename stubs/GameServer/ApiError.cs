// Stand-in for the game's own server: a refused API call (status "error", reason = the code the client handles).
using System;

namespace GameServer
{
	public sealed class ApiError : Exception
	{
		public readonly string Reason;

		public ApiError(string reason, string msg = null) : base(msg ?? reason)
		{
			Reason = reason;
		}
	}
}
