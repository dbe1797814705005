/*
 * Loads bike definitions from a tab-separated table into a dictionary keyed by BikeID. The
 * BackedDatabase base does this once at construction and again whenever new content is loaded.
 * ParseConfig keeps only rows with a non-empty ID and a nonzero Enabled column. GetBikeConfig and
 * GetConfigs read from that dictionary, and GetBikeConfig falls back to BikeConfig.Invalid for
 * unknown IDs.
 */
using System.Collections.Generic;

public struct BikeConfig {
	public string BikeID;
	public string DefaultPaintJobID;
	public string Prefab;
	public string DisplayName;
	public string Description;
	public BikeCategory Category;
	public Price Price;
	public float Mass;
	public float SuspensionDistance;
	public float SuspensionSpring;
	public float SuspensionDamper;
	public float MaxSpeed;
	public float MagnetReach;
	public int Gas;
	public int Flip;
	public int Speed;
	public int Boost;
	public int Slam;
	public LicenseID LicenseID;
	public float HeadMinAngle;
	public float HeadMaxAngle;
	public float HeadTargetAngle;
	public bool Enabled;
	public bool IAPOnly;

	/// <summary>
	/// Returned for unknown IDs; every numeric field stays at zero except MagnetReach, which is 5.
	/// </summary>
	public static BikeConfig Invalid = new BikeConfig {
		BikeID = string.Empty, 
			DefaultPaintJobID = string.Empty,
			Prefab = string.Empty, 
			DisplayName = string.Empty, 
			Description = string.Empty, 
			Category = BikeCategory.invalid, 
			MagnetReach = 5f,
			LicenseID = LicenseID.Invalid,
			};
}

// --------------------------------------------------------------------------------------------------------------------
public class BikesDatabase : BackedDatabase {
	
	private Dictionary<string, BikeConfig> _bikes;
	
	public BikesDatabase() {}
	
	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Bikes";
	}
	protected override void ParseConfig(string config) {
		// A fresh dictionary is assigned before any row is read, so a reload drops every earlier
		// bike, while a dictionary obtained earlier from GetConfigs still holds the previous
		// entries.
		_bikes = new Dictionary<string, BikeConfig>();
		CSVData data = new CSVData(config, '\t');
		
		for (int index = 0; index < data.Count; index++) {
			string id = data.GetString(index, "BikeID");
			
			if (id != string.Empty) {
				BikeConfig bikeConfig = new BikeConfig();
				
				bikeConfig.BikeID = id;
				bikeConfig.DefaultPaintJobID = data.GetString(index, "DefaultPaintJobID");
				bikeConfig.Prefab = data.GetString(index, "Prefab");
				bikeConfig.Description = data.GetString(index, "Description");
				bikeConfig.Category = EnumUtil.Parse<BikeCategory>(data.GetString(index, "Category"), BikeCategory.invalid);
				bikeConfig.DisplayName = data.GetString(index, "DisplayName");
				bikeConfig.Price = Price.FromJsonData(data.GetString(index, "Price").hashtableFromJson());
				bikeConfig.Mass = data.GetFloat(index, "Mass");
				bikeConfig.SuspensionDistance = data.GetFloat(index, "SuspensionDistance");
				bikeConfig.SuspensionSpring = data.GetFloat(index, "SuspensionSpring");
				bikeConfig.SuspensionDamper = data.GetFloat(index, "SuspensionDamper");
				bikeConfig.MaxSpeed = data.GetFloat(index, "MaxSpeed");
				bikeConfig.Gas = data.GetInt(index, "Gas");
				bikeConfig.Flip = data.GetInt(index, "Flip");
				bikeConfig.Speed = data.GetInt(index, "Speed");
				bikeConfig.Boost = data.GetInt(index, "Boost");
				bikeConfig.Slam = data.GetInt(index, "Slam");
				// The column read here is named License, not LicenseID, with LicenseID.Invalid
				// passed as the fallback.
				bikeConfig.LicenseID = EnumUtil.Parse<LicenseID>(data.GetString(index, "License"), LicenseID.Invalid);
				bikeConfig.HeadMinAngle = data.GetFloat(index, "HeadMinAngle");
				bikeConfig.HeadMaxAngle = data.GetFloat(index, "HeadMaxAngle");
				bikeConfig.HeadTargetAngle = data.GetFloat(index, "HeadTargetAngle");
				// Convert.ToBoolean on an int is true for any nonzero value, so 1 or 2 mean
				// enabled and 0 means disabled.
				bikeConfig.Enabled = System.Convert.ToBoolean(data.GetInt(index, "Enabled"));
				bikeConfig.IAPOnly = System.Convert.ToBoolean(data.GetInt(index, "IAPOnly"));
				
				if (bikeConfig.Enabled) {
				// Add throws on a BikeID repeated among enabled rows; the base class catches that
				// and reports the whole load as failed.
				_bikes.Add(id, bikeConfig);
					
				}
			}
		}
	}
	#endregion implemented abstract members of BackedDatabase
	
	/// <summary>
	/// BikeConfig is a struct, so the caller receives a copy and changing it leaves the stored
	/// entry unchanged.
	/// </summary>
	public BikeConfig GetBikeConfig(string id) {
		if (_bikes.ContainsKey(id)) {
			return _bikes[ id ];
		}
		
		return BikeConfig.Invalid;
	}
	
	public Dictionary<string, BikeConfig> GetConfigs() {
		return _bikes;
	}
}
