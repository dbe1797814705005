/*
 * Parses the tab-separated "Pickups" config into PickupConfig values keyed by PickupID.
 * PickupManager draws from GetConfigs by Weight.
 */
using System.Collections.Generic;

public struct PickupConfig {
	public string PickupID;
	public string Prefab;
	public int Weight;
	public float MinHeight;
	public float MaxHeight;

	/// <summary>
	/// Invalid has an empty prefab, zero weight and zero heights.
	/// </summary>
	public static PickupConfig Invalid = new PickupConfig {
		PickupID = string.Empty,
		Prefab = string.Empty
	};
}

/// <summary>
/// The items placed along the ground: each one's prefab, its weight in the random pick and the
/// height range above the ground it is placed at.
/// </summary>
public class PickupsDatabase : BackedDatabase {

	private Dictionary<string, PickupConfig> _pickups;

	public PickupsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Pickups";
	}
	/// <summary>
	/// Each call rebuilds the dictionary. Rows with an empty PickupID are skipped, and a duplicate
	/// id makes Dictionary.Add throw.
	/// </summary>
	protected override void ParseConfig(string config) {
		_pickups = new Dictionary<string, PickupConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "PickupID");

			if (id != string.Empty) {
				PickupConfig pickupConfig = new PickupConfig();
				pickupConfig.PickupID = id;
				pickupConfig.Prefab = data.GetString(index, "Prefab");
				pickupConfig.Weight = data.GetInt(index, "Weight");
				// MinHeight and MaxHeight bound the random height above the ground at which
				// PickupManager places the item.
				pickupConfig.MinHeight = data.GetFloat(index, "MinHeight");
				pickupConfig.MaxHeight = data.GetFloat(index, "MaxHeight");
				_pickups.Add(id, pickupConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public PickupConfig GetPickupConfig(string id) {
		if (_pickups.ContainsKey(id)) {
			return _pickups[ id ];
		}

		// A miss returns Invalid, which can be told apart by its empty PickupID.
		return PickupConfig.Invalid;
	}

	public Dictionary<string, PickupConfig> GetConfigs() {
		// This returns the live dictionary, not a copy.
		return _pickups;
	}
}
