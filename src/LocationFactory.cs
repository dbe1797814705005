using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Factory method to return a loaded Location Prefab
/// </summary>
public class LocationFactory
{
	public const string DESERT = "Desert";
	

	/// <summary>
	/// load a LocationPrefab with the associated id
	/// </summary>
	/// <param name="id">The id of the LocationConfig whose prefab should be loaded</param>
	/// <returns>The Location component of the loaded prefab, or null</returns>
	public static Location Create(string id)
	{
		LocationConfig config = Database.LocationsDB.GetLocationConfig(id);
		
		//make sure we got a config
		if(config.LocationID != string.Empty)
		{
			// Loads the asset without instantiating it, so the ID and name below are written onto
			// the prefab's own component.
			GameObject go = Resources.Load(config.Prefab) as GameObject;
		
			//make sure we got a prefab
			if(go != null)
			{
				Location location = go.GetComponent<Location>();

				// set id & display name
				if(location != null)
				{
					location.ID = config.LocationID;
					location.DisplayName = config.DisplayName;
				}
			
				// Also reached when the prefab has no Location, returning null without a warning.
				return location;
			}
		}
		
		Debug.LogWarning("Could not Create Location with ID " + id);

		return null;
	}
	
	public static Location CreateRandom(bool considerPreferences)
	{
		Location location = null;
	
		// first, try creating it via LocationsDB
		if(considerPreferences)
		{
			location = Create(Database.LocationsDB.GetRandomLocationKey());
		}
		
		// that didn't work? Just pick from the list of all locations
		if(!considerPreferences || location == null)
		{
			List<Location> all = GetAllLocations();
			// The integer max is exclusive, so any index is valid. An empty list throws, and a
			// null entry can be picked.
			location = all[Random.Range(0, all.Count)];
		}
		
		return location;
	}

	// get the list of all locations
	public static List<Location> GetAllLocations()
	{
		Dictionary<string, LocationConfig> allConfigs = Database.LocationsDB.GetConfigs();

		List<Location> result = new List<Location>();
		foreach(KeyValuePair<string, LocationConfig> pair in allConfigs)
		{
			// A failed Create adds null.
			result.Add(Create(pair.Value.LocationID));
		}

		return result;
	}
}
