// Stand-in for UnityEngine.Debug (Unity engine): log lines go to the host through StandIn.Player.Print.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { StandIn.Player.Print(Text(message)); }
		public static void LogWarning(object message) { StandIn.Player.Print("[Warning] " + Text(message)); }
		public static void LogError(object message) { StandIn.Player.Print("[Error] " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}
}
