using System.Collections.Generic;

/// <summary>
/// A task of a licence: reach Target of Objective in one run, where Objective names a
/// GameStats.BikeStats.Type (a stat of the run) or a StuntID (times the stunt is done).
/// </summary>
public struct MissionConfig {
	public string MissionID;
	public LicenseID LicenseID;
	public string Description;
	public string Objective;
	public int Target;

	public static MissionConfig Invalid = new MissionConfig {
		MissionID = string.Empty,
		LicenseID = LicenseID.Invalid,
		Description = string.Empty,
		Objective = string.Empty
	};
}

public class MissionsDatabase : BackedDatabase {

	private Dictionary<string, MissionConfig> _missions;

	public MissionsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Missions";
	}
	protected override void ParseConfig(string config) {
		_missions = new Dictionary<string, MissionConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "MissionID");

			if (id != string.Empty) {
				MissionConfig missionConfig = new MissionConfig();
				missionConfig.MissionID = id;
				missionConfig.LicenseID = EnumUtil.Parse<LicenseID>(data.GetString(index, "License"), LicenseID.Invalid);
				missionConfig.Description = data.GetString(index, "Description");
				missionConfig.Objective = data.GetString(index, "Objective");
				missionConfig.Target = data.GetInt(index, "Target");
				_missions.Add(id, missionConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public MissionConfig GetMissionConfig(string id) {
		if (_missions.ContainsKey(id)) {
			return _missions[ id ];
		}

		return MissionConfig.Invalid;
	}

	/// <summary>
	/// The missions of one licence, in table order.
	/// </summary>
	public List<MissionConfig> GetMissions(LicenseID licenseID) {
		List<MissionConfig> missions = new List<MissionConfig>();
		foreach (MissionConfig missionConfig in _missions.Values) {
			if (missionConfig.LicenseID == licenseID) {
				missions.Add(missionConfig);
			}
		}
		return missions;
	}

	public Dictionary<string, MissionConfig> GetConfigs() {
		return _missions;
	}
}
