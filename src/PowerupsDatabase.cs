/*
 * Parses the tab-separated "Powerups" config into PowerupConfig values keyed by the PowerupID
 * enum. PowerupManager reads Duration from here to time each activation.
 */
using System.Collections.Generic;

/// <summary>
/// invalid serves both as the parse fallback and as Invalid's id, so it is never stored as a key.
/// </summary>
public enum PowerupID {
	invalid,
	spring,
	overdrive
}

/// <summary>
/// A power-up's prefab, how long it lasts once picked up and its strength.
/// </summary>
public struct PowerupConfig {
	public PowerupID PowerupID;
	public string Prefab;
	public float Duration;
	public float Value;

	public static PowerupConfig Invalid = new PowerupConfig {
		PowerupID = PowerupID.invalid,
		Prefab = string.Empty
	};
}

public class PowerupsDatabase : BackedDatabase {

	private Dictionary<PowerupID, PowerupConfig> _powerups;

	public PowerupsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Powerups";
	}
	protected override void ParseConfig(string config) {
		_powerups = new Dictionary<PowerupID, PowerupConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			// Unknown or empty id strings become invalid, and those rows are skipped.
			PowerupID powerupID = EnumUtil.Parse<PowerupID>(data.GetString(index, "PowerupID"), PowerupID.invalid);

			if (powerupID != PowerupID.invalid) {
				PowerupConfig powerupConfig = new PowerupConfig();
				powerupConfig.PowerupID = powerupID;
				powerupConfig.Prefab = data.GetString(index, "Prefab");
				powerupConfig.Duration = data.GetFloat(index, "Duration");
				powerupConfig.Value = data.GetFloat(index, "Value");
				// A second row with the same id makes Dictionary.Add throw.
				_powerups.Add(powerupID, powerupConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public PowerupConfig GetPowerupConfig(PowerupID id) {
		if (_powerups.ContainsKey(id)) {
			return _powerups[ id ];
		}

		// A miss returns Invalid with a Duration of 0. PowerupManager.Activate then sets the end
		// time to now, so IsPowerupActivated reports false at once.
		return PowerupConfig.Invalid;
	}

	public Dictionary<PowerupID, PowerupConfig> GetConfigs() {
		return _powerups;
	}
}
