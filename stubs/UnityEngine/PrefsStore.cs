// Stand-in helper for UnityEngine.PlayerPrefs (Unity engine): the prefs live in PLAYER_DATA/prefs.json,
// read on first use and written on each change. Reload() drops the in-memory copy (tests).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.StandIn
{
	public static class PrefsStore
	{
		static readonly object sLock = new object();
		/// <summary>
		/// Only int and string values are kept, unlike Unity's PlayerPrefs, which also stores
		/// floats.
		/// </summary>
		static Dictionary<string, object> sValues;   // int or string

		// Forget the in-memory prefs; the next use reads the file again.
		public static void Reload()
		{
			lock (sLock)
				sValues = null;
		}

		static string FilePath { get { return Path.Combine(Settings.DataDir, "prefs.json"); } }

		internal static object Get(string key)
		{
			lock (sLock)
			{
				object v;
				return Values.TryGetValue(key, out v) ? v : null;
			}
		}

		internal static void Set(string key, object value)
		{
			lock (sLock)
			{
				if (value == null)
					Values.Remove(key);
				else
					Values[key] = value;
				// Every change is written to the file at once, unlike Unity's PlayerPrefs, which
				// writes to disk on Save or when the application quits.
				Write();
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues == null)
					sValues = Read();
				return sValues;
			}
		}

		static Dictionary<string, object> Read()
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(FilePath))
				return d;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					if (p.Value.ValueKind == JsonValueKind.Number)
						d[p.Name] = p.Value.GetInt32();
					else if (p.Value.ValueKind == JsonValueKind.String)
						d[p.Name] = p.Value.GetString();
				}
			}
			return d;
		}

		static void Write()
		{
			var o = new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
			using (var ms = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(ms, o))
				{
					w.WriteStartObject();
					foreach (var kv in sValues)
					{
						if (kv.Value is int)
							w.WriteNumber(kv.Key, (int)kv.Value);
						else
							w.WriteString(kv.Key, (string)kv.Value);
					}
					w.WriteEndObject();
				}
				string tmp = FilePath + ".tmp";
				File.WriteAllBytes(tmp, ms.ToArray());
				File.Move(tmp, FilePath, true);
			}
		}
	}
}
