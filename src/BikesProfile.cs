/*
 * Holds the bikes and paint job IDs the player owns and persists them as JSON under the
 * BikesProfile preference key. Create reads that key, and an empty JSON object gives an empty
 * profile. AddBike, AddPaintJob, SetBikePaintJob and Save write it back at once, while Clear only
 * empties memory. Bikes are matched by their config's BikeID, not by reference.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class BikesProfile
{    
    private List<Bike> 	_inventory;
	private List<string> _paintJobIds;
	
	public BikesProfile()
	{
		_inventory = new List<Bike>();
		_paintJobIds = new List<string>();
	}
	
	public static BikesProfile Create()
	{
		string jsonData = Preference.GetString("BikesProfile", "{}");
		return FromJsonData(jsonData.hashtableFromJson());
	}
	
	private static BikesProfile FromJsonData(Hashtable data)
	{
		BikesProfile profile = new BikesProfile();
		
		ArrayList bikes = data.ExtractArrayList("Inventory");
		
		if(bikes != null)
		{
			foreach (object bike in bikes)
			{
				Hashtable bikeData = bike as Hashtable;

				// Entries that Bike.FromJsonData turns into null are skipped, and so are paint job
				// IDs below that are not strings.
				Bike b = Bike.FromJsonData(bikeData);
				if(b != null)
				{
					profile._inventory.Add(b);
				}
			}
		}
		
		ArrayList paintJobsData = data.ExtractArrayList("PaintJobIds");

		if(paintJobsData != null)
		{
			foreach(object id in paintJobsData)
			{
				string paintJobId = id as string;
				if(paintJobId != null)
				{
					profile._paintJobIds.Add(paintJobId);
				}
			}
		}
		return profile;	
	}

	private Hashtable ToJsonData()
	{
		Hashtable data = new Hashtable();
		
		ArrayList bikes = new ArrayList();
		foreach(Bike b in _inventory) 
		{
			bikes.Add(b.ToJsonData());
		}

		data["Inventory"] = bikes;
		
		ArrayList ids = new ArrayList();
		foreach(string id in _paintJobIds)
		{
			ids.Add(id);
		}
		data["PaintJobIds"] = ids;
		
		return data;
	}

    public bool HasBike(Bike bike) 
    {
        return (_inventory.Find(
            delegate(Bike b) 
            {
				BikeConfig bikeConfig = b.BikeConfig;
				return bikeConfig.BikeID == bike.BikeConfig.BikeID;
			}
		) != null);
    }
	
	public Bike GetBike(string bikeID)
	{
		return _inventory.Find(
            delegate(Bike b) 
            {
				return b.BikeConfig.BikeID == bikeID;
			}
		);
	}

    public void AddBike(Bike bike) 
    {
        _inventory.Add(bike);	
        // Owning a bike also unlocks its current paint job; adding the same bike or paint job
        // twice stores it twice.
        _paintJobIds.Add(bike.PaintJobConfig.PaintJobID);
        Save();
		GameEvents.OnBikeUnlocked(bike);
    }
	
	public bool HasPaintJob(string paintJobID)
	{
		return _paintJobIds.Contains(paintJobID);	
	}
	
	public void AddPaintJob(string paintJobId)
	{
		_paintJobIds.Add(paintJobId);
		Save();
	}

    public void SetBikePaintJob(Bike bike, PaintJobConfig paintJobConfig)
	{
        // We assume bike is already in inventory (We always query for it from inventory so we don't need to back track)
		Bike unlockedBike = _inventory.Find(
            delegate(Bike bi) {
				BikeConfig bikeConfig = bi.BikeConfig;
				return bikeConfig.BikeID == bike.BikeConfig.BikeID;
			}
		);
        unlockedBike.PaintJobConfig = paintJobConfig;
		Save();
	}
	
	public PaintJobConfig GetBikePaintJob(Bike bike)
	{
		Bike unlockedBike = _inventory.Find(
            delegate(Bike bi) {
				BikeConfig bikeConfig = bi.BikeConfig;
				return bikeConfig.BikeID == bike.BikeConfig.BikeID;
			}
		);

		// A bike not in the inventory gets PaintJobConfig.Invalid rather than null.
		PaintJobConfig paintJobConfig = PaintJobConfig.Invalid;
		if(unlockedBike != null)
		{
			return unlockedBike.PaintJobConfig;
		}

		return paintJobConfig;
	}
	
	public void Clear()
	{
		_inventory.Clear();
		_paintJobIds.Clear();
	}

	public void Save()
	{
		Preference.SetString("BikesProfile", ToJsonData().toJson());
		Preference.Save(false);			
	}
	
	public List<Bike> GetBikeInventory()
	{
		// Returns the live list, so callers that change it change the profile, and that change is
		// written on the next Save.
		return _inventory;
	}
}
