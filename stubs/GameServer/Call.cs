// Stand-in for the game's own server: one API call (the request JSON, its player, the server's base URL).
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Call
	{
		public World World;
		public JsonObject Q;
		public string Method;
		public string BaseUrl;
		public Member Member;

		public string Str(string key) { var n = Q[key]; return n == null ? null : n.ToString(); }

		public int Int(string key)
		{
			var n = Q[key];
			if (n == null) return 0;
			if (n.GetValueKind() == System.Text.Json.JsonValueKind.String)
				return int.TryParse((string)n, out int v) ? v : 0;
			return (int)n.GetValue<double>();
		}

		public double Num(string key)
		{
			var n = Q[key];
			if (n == null) return 0;
			if (n.GetValueKind() == System.Text.Json.JsonValueKind.String)
				return double.TryParse((string)n, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) ? v : 0;
			return n.GetValue<double>();
		}

		/// <summary>The caller's player; no_pid when there is none.</summary>
		public Member Me
		{
			get
			{
				if (Member == null) throw new ApiError("no_pid");
				return Member;
			}
		}
	}
}
