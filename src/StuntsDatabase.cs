/*
 * Loads the tab-separated Stunts table into stunt configs keyed by StuntID, each with its display
 * name, star value and landing flag. Lookups return StuntConfig.Invalid for IDs the table lacks.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Stars are what a stunt is worth; for a landing they are the multiplier of the combo it ends.
/// </summary>
public struct StuntConfig {
	public StuntID StuntID;
	public string DisplayName;
	public float Stars;
	public bool IsLanding;

	/// <summary>
	/// Stars and IsLanding keep their defaults, 0 and false.
	/// </summary>
	public static StuntConfig Invalid = new StuntConfig {
		StuntID = StuntID.invalid,
		DisplayName = string.Empty
	};
}

public class StuntsDatabase : BackedDatabase {

	private Dictionary<StuntID, StuntConfig> _stunts;

	public StuntsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Stunts";
	}
	protected override void ParseConfig(string config) {
		_stunts = new Dictionary<StuntID, StuntConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			StuntID stuntID = EnumUtil.Parse<StuntID>(data.GetString(index, "StuntID"), StuntID.invalid);

			// Rows whose StuntID text does not parse are skipped, so the invalid ID never becomes
			// a key.
			if (stuntID != StuntID.invalid) {
				StuntConfig stuntConfig = new StuntConfig();
				stuntConfig.StuntID = stuntID;
				stuntConfig.DisplayName = data.GetString(index, "DisplayName");
				stuntConfig.Stars = data.GetFloat(index, "Stars");
				// IsLanding is stored as a number: 0 is false and any other value true, e.g. 1
				// gives a landing.
				stuntConfig.IsLanding = Convert.ToBoolean(data.GetInt(index, "IsLanding"));
				_stunts.Add(stuntID, stuntConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public StuntConfig GetStuntConfig(StuntID id) {
		if (_stunts.ContainsKey(id)) {
			return _stunts[ id ];
		}

		return StuntConfig.Invalid;
	}
}
