/*
 * Done missions are kept in the Missions preference: Completed parses it on every call, and
 * OnGameEnded adds the missions the run met and writes it back. Stunts are counted from
 * RegisterGameEvents, hooked to record start, until the run ends, and GetProgress weighs them with
 * the run's bike stats.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Missions of the licences in the Missions and Licenses tables. The current licence is the first
/// with a mission left; each mission done in it is a stamp. A run that ends while the game events
/// are registered completes the missions whose target it reached; done missions are saved in
/// Preference "Missions" as {"Completed": [ids]}.
/// </summary>
public class MissionManager : AutoSingleton<MissionManager> {

	private Dictionary<StuntID, int> _stuntCounts = new Dictionary<StuntID, int>();

	protected override void OnAwake() {
		DontDestroyOnLoad(this);
		GameEvents.GameRecordStartEvent += RegisterGameEvents;
		base.OnAwake();
	}

	protected override void OnDestroy() {
		GameEvents.GameRecordStartEvent -= RegisterGameEvents;
		UnRegisterGameEvents(null);
		base.OnDestroy();
	}

	public static LicenseID GetCurrentLicenseID() {
		List<LicenseID> licenses = new List<LicenseID>(Database.LicensesDB.GetConfigs().Keys);
		// Licences past CCPlus in enum order are left out; the others are tried in ascending
		// order.
		licenses.RemoveAll(l => l > LicenseID.CCPlus);
		licenses.Sort();
		foreach (LicenseID license in licenses) {
			if (Database.MissionsDB.GetMissions(license).Exists(m => !IsCompleted(m.MissionID))) {
				return license;
			}
		}
		// Once all are done the last licence stays current; D is returned only when no licence is
		// left.
		return licenses.Count > 0 ? licenses[licenses.Count - 1] : LicenseID.D;
	}

	public static int GetStampCount() {
		return Database.MissionsDB.GetMissions(GetCurrentLicenseID()).FindAll(m => IsCompleted(m.MissionID)).Count;
	}

	private static ArrayList Completed() {
		// The {} default covers a missing preference, and ?? an absent Completed list.
		return JsonUtil.ExtractArrayList(Preference.GetString("Missions", "{}").hashtableFromJson(), "Completed") ?? new ArrayList();
	}

	private static bool IsCompleted(string missionID) {
		return Completed().Contains(missionID);
	}

	private void RegisterGameEvents() {
		// Unregistering first keeps a repeated start from subscribing the handlers twice.
		UnRegisterGameEvents(null);
		_stuntCounts.Clear();
		GameEvents.StuntEvent += OnStunt;
		GameEvents.GameEndedEvent += OnGameEnded;
	}

	public void UnRegisterGameEvents(Bike bike) {
		GameEvents.StuntEvent -= OnStunt;
		GameEvents.GameEndedEvent -= OnGameEnded;
	}

	private void OnStunt(Stunt stunt) {
		int count;
		// TryGetValue leaves count at 0 for a new stunt, so its first occurrence stores 1.
		_stuntCounts.TryGetValue(stunt.StuntID, out count);
		_stuntCounts[stunt.StuntID] = count + 1;
	}

	private void OnGameEnded(int distance, int stars, int bucks, int starsSingleJump, int ragdollDistance, int level, int totalStars, string bikeID) {
		// bike is null when no bike matches bikeID; then only stunt objectives can progress.
		Bike bike = AutoSingleton<BikesManager>.Instance.GetAllBikes().Find(b => b.BikeConfig.BikeID == bikeID);
		ArrayList completed = Completed();
		int count = 0;
		foreach (MissionConfig mission in Database.MissionsDB.GetMissions(GetCurrentLicenseID())) {
			// E.g. a Target of 5 on a stunt done 5 times this run completes it; a mission already
			// listed is not counted again.
			if (!completed.Contains(mission.MissionID) && GetProgress(mission, bike) >= mission.Target) {
				completed.Add(mission.MissionID);
				count++;
			}
		}
		Hashtable data = new Hashtable();
		data["Completed"] = completed;
		Preference.SetString("Missions", data.toJson());
		AutoSingleton<AchievementsManager>.Instance.CheckCurrentMissionsCompleted(count);
		UnRegisterGameEvents(bike);
	}

	private int GetProgress(MissionConfig mission, Bike bike) {
		GameStats.BikeStats.Type type;
		if (bike != null && Enum.TryParse(mission.Objective, out type)) {
			return AutoSingleton<GameStatsManager>.Instance.CurrentRun.GetValue(bike, type);
		}
		StuntID stunt;
		int count = 0;
		if (Enum.TryParse(mission.Objective, out stunt)) {
			_stuntCounts.TryGetValue(stunt, out count);
		}
		return count;
	}
}
