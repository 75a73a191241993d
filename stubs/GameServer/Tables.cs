// Stand-in for the game's own server: its tables, read from Content/tables.json.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public sealed class Tables
	{
		public JsonObject Root;
		public string ContentDir;

		public static string FindContentDir()
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Content");
			if (Directory.Exists(dir))
				return dir;
			return Path.Combine(Directory.GetCurrentDirectory(), "Content");
		}

		public static Tables Load()
		{
			var t = new Tables();
			t.ContentDir = FindContentDir();
			t.Root = JsonNode.Parse(File.ReadAllText(Path.Combine(t.ContentDir, "tables.json"))).AsObject();
			return t;
		}

		public int Int(string key) { return Root[key].GetValue<int>(); }
		public JsonNode this[string key] { get { return Root[key]; } }
		public JsonArray Array(string key) { return Root[key].AsArray(); }

		public JsonObject Find(string list, int id)
		{
			return Array(list).Select(n => n.AsObject()).FirstOrDefault(o => (int)o["id"] == id);
		}

		/// <summary>list_item_stage: stageCount rows of stageDefault with the rows of "stages" laid over.</summary>
		public JsonArray StageTable()
		{
			var rows = new JsonArray();
			var overrides = Root["stages"].AsObject();
			for (int level = 1; level <= Int("stageCount"); level++)
			{
				var row = Root["stageDefault"].DeepClone().AsObject();
				if (overrides.TryGetPropertyValue(level.ToString(), out var o))
					foreach (var kv in o.AsObject())
						row[kv.Key] = kv.Value.DeepClone();
				rows.Add(row);
			}
			return rows;
		}

		/// <summary>The tableList the client gets in user.login.</summary>
		public JsonObject TableList(JsonArray characterTable, JsonArray robotTable)
		{
			var tl = new JsonObject();
			foreach (var key in new[] { "list_item_character", "list_item_collect", "list_item_collectDrop", "list_item_collectRobot",
				"list_item_collectSkillEffect", "list_item_collectSkillSet", "list_item_skill", "list_item_network_reward",
				"list_store", "list_store_bill" })
				tl[key] = Root[key].DeepClone();
			tl["list_item_stage"] = StageTable();
			tl["list_item_character"] = characterTable;
			tl["list_item_collectRobot"] = robotTable;
			return tl;
		}
	}
}
