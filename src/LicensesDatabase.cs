/*
 * Reads the Licenses table into LicenseConfig records keyed by LicenseID. Each row's License
 * column is parsed to the enum, and rows whose parsed ID is Invalid are skipped. Looking up an ID
 * the table lacks returns LicenseConfig.Invalid, whose ID is Invalid and whose strings are empty.
 */
using System.Collections.Generic;

public struct LicenseConfig {
	public LicenseID LicenseID;
	public string DisplayName;
	public string Icon;

	public static LicenseConfig Invalid = new LicenseConfig {
		LicenseID = LicenseID.Invalid,
		DisplayName = string.Empty,
		Icon = string.Empty
	};
}

public class LicensesDatabase : BackedDatabase {

	private Dictionary<LicenseID, LicenseConfig> _licenses;

	public LicensesDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Licenses";
	}
	protected override void ParseConfig(string config) {
		_licenses = new Dictionary<LicenseID, LicenseConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			LicenseID licenseID = EnumUtil.Parse<LicenseID>(data.GetString(index, "License"), LicenseID.Invalid);

			if (licenseID != LicenseID.Invalid) {
				LicenseConfig licenseConfig = new LicenseConfig();
				licenseConfig.LicenseID = licenseID;
				licenseConfig.DisplayName = data.GetString(index, "DisplayName");
				licenseConfig.Icon = data.GetString(index, "Icon");
				// Add throws if two rows name the same license, so each license may appear in only
				// one row.
				_licenses.Add(licenseID, licenseConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public LicenseConfig GetLicenseConfig(LicenseID id) {
		// An absent ID gives the Invalid record instead of an exception.
		if (_licenses.ContainsKey(id)) {
			return _licenses[ id ];
		}

		return LicenseConfig.Invalid;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy.
	/// </summary>
	public Dictionary<LicenseID, LicenseConfig> GetConfigs() {
		return _licenses;
	}
}
