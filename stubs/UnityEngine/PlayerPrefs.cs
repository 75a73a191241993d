// Stand-in for UnityEngine.PlayerPrefs (Unity engine): int and string prefs, kept in a file in the
// player's data folder by StandIn.PrefsStore.
namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			object v = StandIn.PrefsStore.Get(key);
			return v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v = StandIn.PrefsStore.Get(key) as string;
			return v ?? defaultValue;
		}

		public static void SetInt(string key, int value) { StandIn.PrefsStore.Set(key, value); }

		public static void SetString(string key, string value) { StandIn.PrefsStore.Set(key, value ?? ""); }

		public static void DeleteKey(string key) { StandIn.PrefsStore.Set(key, null); }
	}
}
