// Stand-in for the game's own server: a refused API call (status "error", reason = the code the client handles).
using System;

namespace GameServer
{
	public sealed class ApiError : Exception
	{
		public readonly string Reason;
		public readonly System.Text.Json.Nodes.JsonObject Result;	// what the client still reads from a refusal

		public ApiError(string reason, string msg = null, System.Text.Json.Nodes.JsonObject result = null) : base(msg ?? reason)
		{
			Reason = reason;
			Result = result;
		}
	}
}
