/*
 * Parses the tab-separated "PaintJobs" config into PaintJobConfig values keyed by PaintJobID.
 * Lookups by id return Invalid when the id is not found.
 */
using System.Collections.Generic;

/// <summary>
/// A bike's look: its visual and icon prefabs, the crash debris, its price and the stat points it
/// adds to the bike's own.
/// </summary>
public struct PaintJobConfig {
	public string PaintJobID;
	public string BikeID;
	public string Prefab;
	public string Icon;
	public string CrashPrefab;
	public Price Price;
	public int Gas;
	public int Slam;
	public float MaxSpeed;
	public int Speed;
	public int Flip;
	public int Boost;

	/// <summary>
	/// Invalid has empty strings and zero stats, and its Price is left null.
	/// </summary>
	public static PaintJobConfig Invalid = new PaintJobConfig {
		PaintJobID = string.Empty,
		BikeID = string.Empty,
		Prefab = string.Empty,
		Icon = string.Empty,
		CrashPrefab = string.Empty
	};
}

public class PaintJobsDatabase : BackedDatabase {

	private Dictionary<string, PaintJobConfig> _paintJobs;

	public PaintJobsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "PaintJobs";
	}
	/// <summary>
	/// Each call rebuilds the whole dictionary. Rows with an empty PaintJobID are skipped, and a
	/// repeated id makes Dictionary.Add throw.
	/// </summary>
	protected override void ParseConfig(string config) {
		_paintJobs = new Dictionary<string, PaintJobConfig>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "PaintJobID");

			if (id != string.Empty) {
				PaintJobConfig paintJobConfig = new PaintJobConfig();
				paintJobConfig.PaintJobID = id;
				paintJobConfig.BikeID = data.GetString(index, "BikeID");
				paintJobConfig.Prefab = data.GetString(index, "Prefab");
				paintJobConfig.Icon = data.GetString(index, "Icon");
				paintJobConfig.CrashPrefab = data.GetString(index, "CrashPrefab");
				// The Price cell holds JSON text, which is parsed into a hashtable and then into a
				// Price.
				paintJobConfig.Price = Price.FromJsonData(data.GetString(index, "Price").hashtableFromJson());
				paintJobConfig.Gas = data.GetInt(index, "Gas");
				paintJobConfig.Slam = data.GetInt(index, "Slam");
				paintJobConfig.MaxSpeed = data.GetFloat(index, "MaxSpeed");
				paintJobConfig.Speed = data.GetInt(index, "Speed");
				paintJobConfig.Flip = data.GetInt(index, "Flip");
				paintJobConfig.Boost = data.GetInt(index, "Boost");
				_paintJobs.Add(id, paintJobConfig);
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase

	public PaintJobConfig GetPaintJobConfig(string id) {
		if (_paintJobs.ContainsKey(id)) {
			return _paintJobs[ id ];
		}

		// Callers can spot a miss by the empty PaintJobID of Invalid.
		return PaintJobConfig.Invalid;
	}

	public Dictionary<string, PaintJobConfig> GetConfigs() {
		// This returns the dictionary field itself, so changes a caller makes to it change the
		// database.
		return _paintJobs;
	}
}
