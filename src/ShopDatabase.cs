/*
 * Loads the tab-separated Shop table into shop offers keyed by ShopItemID, parsing each row's
 * Price from the JSON in its cell. Lookups are answered from that map, and an unknown ID yields
 * ShopConfig.Invalid instead of throwing.
 */
using System.Collections.Generic;

/// <summary>
/// An offer of the in-game shop: Amount of a loot item for a Price in another.
/// </summary>
public struct ShopConfig {
	public string ShopItemID;
	public string LootItemID;
	public int Amount;
	public Price Price;

	/// <summary>
	/// Its ShopItemID is empty, which no parsed offer has, since rows with an empty ShopItemID are
	/// skipped.
	/// </summary>
	public static ShopConfig Invalid = new ShopConfig {
		ShopItemID = string.Empty,
		LootItemID = string.Empty
	};
}

public class ShopDatabase : BackedDatabase {

	private Dictionary<string, ShopConfig> _items;

	public ShopDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Shop";
	}
	protected override void ParseConfig(string config) {
		_items = new Dictionary<string, ShopConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "ShopItemID");

			if (id != string.Empty) {
				ShopConfig shopConfig = new ShopConfig();
				shopConfig.ShopItemID = id;
				shopConfig.LootItemID = data.GetString(index, "LootItemID");
				shopConfig.Amount = data.GetInt(index, "Amount");
				shopConfig.Price = Price.FromJsonData(data.GetString(index, "Price").hashtableFromJson());
				// Dictionary.Add throws on a repeated ShopItemID, so IDs in the table must be
				// unique.
				_items.Add(id, shopConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public ShopConfig GetShopConfig(string id) {
		if (_items.ContainsKey(id)) {
			return _items[ id ];
		}

		return ShopConfig.Invalid;
	}

	/// <summary>
	/// Returns the map itself, so changes made by callers affect later lookups.
	/// </summary>
	public Dictionary<string, ShopConfig> GetConfigs() {
		return _items;
	}
}
