/*
 * Parses the tab-separated IAP table into IAPConfig records keyed by product ID, and answers
 * lookups by product ID or by loot item. ParseConfig builds a fresh dictionary on each call and
 * skips rows whose ProductID is empty. The lookup methods all read that dictionary, which stays
 * null until ParseConfig has run.
 */
using System;
using System.Collections.Generic;

public enum IAPType {
	invalid,
	currency,
	item
}

/// <summary>
/// A pack sold for real money: the loot item it stocks, the price shown while the store has not
/// answered, and what it is worth.
/// </summary>
public struct IAPConfig {
	public string ProductID;
	public string Description;
	public string DefaultPrice;
	public string Icon;
	public string LootItemID;
	public int Bonus;
	public bool IsConsumable;
	public float CashValue;
	public IAPType IAPType;
	public RewardGroup Rewards;

	/// <summary>
	/// Returned for unknown product IDs: its strings are empty, its numbers zero, Rewards is left
	/// at its default and IAPType is invalid, so callers can test IAPType to spot a miss.
	/// </summary>
	public static IAPConfig Invalid = new IAPConfig {
		ProductID = string.Empty,
		Description = string.Empty,
		DefaultPrice = string.Empty,
		Icon = string.Empty,
		LootItemID = string.Empty,
		IAPType = IAPType.invalid
	};
}

public class IAPDatabase : BackedDatabase {

	private Dictionary<string, IAPConfig> _iaps;

	public IAPDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "IAP";
	}
	protected override void ParseConfig(string config) {
		_iaps = new Dictionary<string, IAPConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "ProductID");

			if (id != string.Empty) {
				IAPConfig iapConfig = new IAPConfig();
				iapConfig.ProductID = id;
				iapConfig.Description = data.GetString(index, "Description");
				iapConfig.DefaultPrice = data.GetString(index, "DefaultPrice");
				iapConfig.Icon = data.GetString(index, "Icon");
				iapConfig.LootItemID = data.GetString(index, "LootItemID");
				iapConfig.Bonus = data.GetInt(index, "Bonus");
				// Convert.ToBoolean turns any nonzero integer into true and zero into false.
				iapConfig.IsConsumable = Convert.ToBoolean(data.GetInt(index, "IsConsumable"));
				iapConfig.CashValue = data.GetFloat(index, "CashValue");
				iapConfig.IAPType = EnumUtil.Parse<IAPType>(data.GetString(index, "IAPType"), IAPType.invalid);
				iapConfig.Rewards = RewardFactory.FromArrayList(data.GetString(index, "Rewards").arrayListFromJson());
				// Dictionary.Add throws on a repeated ProductID, so each ID may appear in only one
				// row.
				_iaps.Add(id, iapConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public IAPConfig GetIAPConfig(string productID) {
		// An unknown ID yields the Invalid record rather than an exception.
		if (_iaps.ContainsKey(productID)) {
			return _iaps[ productID ];
		}

		return IAPConfig.Invalid;
	}

	/// <summary>
	/// The packs that stock one loot item, in table order.
	/// </summary>
	public List<IAPConfig> GetIAPConfigs(string lootItemID) {
		// Scans every pack; a loot item no pack stocks gives an empty list, never null.
		List<IAPConfig> iaps = new List<IAPConfig>();
		foreach (IAPConfig iapConfig in _iaps.Values) {
			if (iapConfig.LootItemID == lootItemID) {
				iaps.Add(iapConfig);
			}
		}
		return iaps;
	}

	/// <summary>
	/// Hands out the live dictionary, so any change a caller makes shows in later lookups.
	/// </summary>
	public Dictionary<string, IAPConfig> GetConfigs() {
		return _iaps;
	}
}
