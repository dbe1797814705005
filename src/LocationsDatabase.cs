/*
 * Reads the Locations table into LocationConfig records keyed by LocationID, skipping rows with an
 * empty ID. It serves lookups by ID, a random key and the whole dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public struct LocationConfig {
	public string LocationID;
	public string Prefab;
	public string DisplayName;

	public static LocationConfig Invalid = new LocationConfig {
		LocationID = string.Empty,
		Prefab = string.Empty,
		DisplayName = string.Empty
	};
}

public class LocationsDatabase : BackedDatabase {

	private Dictionary<string, LocationConfig> _locations;

	public LocationsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Locations";
	}
	protected override void ParseConfig(string config) {
		_locations = new Dictionary<string, LocationConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "LocationID");

			if (id != string.Empty) {
				LocationConfig locationConfig = new LocationConfig();
				locationConfig.LocationID = id;
				locationConfig.Prefab = data.GetString(index, "Prefab");
				locationConfig.DisplayName = data.GetString(index, "DisplayName");
				// Add throws on a repeated LocationID, so each ID may appear in only one row.
				_locations.Add(id, locationConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public LocationConfig GetLocationConfig(string id) {
		// An unknown ID gives the Invalid record with empty strings.
		if (_locations.ContainsKey(id)) {
			return _locations[ id ];
		}

		return LocationConfig.Invalid;
	}

	public string GetRandomLocationKey() {
		// The keys are copied into a list so that one can be picked by index.
		List<string> keys = new List<string>(_locations.Keys);
		// This uses Unity's Random, whose integer Range excludes the upper bound: with 3 locations
		// it picks index 0, 1 or 2. An empty table makes the indexing throw.
		return keys[Random.Range(0, keys.Count)];
	}

	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public Dictionary<string, LocationConfig> GetConfigs() {
		return _locations;
	}
}
