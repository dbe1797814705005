/*
 * Reads the tab-separated loot item table into a dictionary keyed by item id and answers lookups
 * by id. ParseConfig fills the dictionary from scratch on each call, and the lookups read it, so
 * it must run before them.
 */
using System.Collections.Generic;

public struct LootItemConfig {
	public string LootItemID;
	public string Prefab;

	public static LootItemConfig Invalid = new LootItemConfig {
		LootItemID = string.Empty,
		Prefab = string.Empty
	};
}

public class LootItemsDatabase : BackedDatabase {

	private Dictionary<string, LootItemConfig> _lootItems;

	public LootItemsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "LootItems";
	}
	protected override void ParseConfig(string config) {
		_lootItems = new Dictionary<string, LootItemConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "LootItemID");

			// Rows with an empty id are skipped. A repeated id makes Dictionary.Add throw.
			if (id != string.Empty) {
				LootItemConfig lootItemConfig = new LootItemConfig();
				lootItemConfig.LootItemID = id;
				lootItemConfig.Prefab = data.GetString(index, "Prefab");
				_lootItems.Add(id, lootItemConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	/// <summary>
	/// An unknown id yields Invalid, whose two fields are empty strings, rather than throwing.
	/// </summary>
	public LootItemConfig GetLootItemConfig(string id) {
		if (_lootItems.ContainsKey(id)) {
			return _lootItems[ id ];
		}

		return LootItemConfig.Invalid;
	}

	public Dictionary<string, LootItemConfig> GetConfigs() {
		return _lootItems;
	}
}
