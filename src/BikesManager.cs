/*
 * Keeps the catalog of every usable bike and fronts the saved profile of owned bikes and paint
 * jobs. On awake it walks each bike config, reusing the profile's saved Bike when all three
 * prefabs are present and otherwise building one from the factory, and gives free bikes to the
 * player. Catalog entries take their paint job from the profile, and the unlocked and locked lists
 * resync before filtering. A cloud load destroys the instance, and an app reset destroys and
 * recreates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BikesManager : AutoSingleton<BikesManager> 
{	
	private BikesProfile _profile;
	private List<Bike> 	_allBikes;  

	protected override void OnAwake()
	{	
		// Keeps the manager alive across scene loads.
		DontDestroyOnLoad(this);
		
		// get user profile
		_profile = BikesProfile.Create();
		
		// Grab all possible bikes
		_allBikes = new List<Bike>();
		Dictionary<string,BikeConfig> bikeConfigs = Database.BikesDB.GetConfigs();
		
		foreach ( BikeConfig config in bikeConfigs.Values )
		{				
			Bike bike = _profile.GetBike(config.BikeID);

			// A bike missing its game, icon or visual prefab is left out of the catalog entirely.
			if(bike != null && bike.GamePrefab != null && bike.IconPrefab != null && bike.VisualPrefab != null)
			{
				_allBikes.Add(bike);
			}
			else
			{					
				bike = BikesFactory.Create(config.BikeID);
				if(bike != null && bike.GamePrefab != null && bike.IconPrefab != null && bike.VisualPrefab != null)
				{
					// Bikes priced at zero or less are owned from the start; AddBike also saves
					// and raises the unlock event.
					if(bike.Price.Amount <= 0 && !_profile.HasBike(bike))
					{
						_profile.AddBike(bike);
					}
					_allBikes.Add(bike);
				}
			}
		}

		SyncAllBikesWithProfile();

		base.OnAwake();
	}
	
	void OnEnable() {
		BackendCloudEvents.GameLoadedFromCloudEvent += OnGameLoadedFromCloud;
		SystemEvents.AppResetEvent += OnAppReset;
	}
	void OnDisable() {
		BackendCloudEvents.GameLoadedFromCloudEvent -= OnGameLoadedFromCloud;
		SystemEvents.AppResetEvent -= OnAppReset;
	}
	
	void OnGameLoadedFromCloud() {
		Destroy();
	}
	
	void OnAppReset () {
		Destroy();
		AutoSingleton<BikesManager>.Instance.Create(); // re-create the instance and default bikes.
	}

	void SyncAllBikesWithProfile()
	{		
		// sync with profile		
		foreach(Bike bike in _profile.GetBikeInventory())
		{			
			// Copies the saved paint job onto the catalog entry, matched by bike ID rather than by
			// reference. A saved bike left out of the catalog (a prefab is missing) is passed over.
			Bike currentBike = _allBikes.Find(
					delegate(Bike b)
					{
						return b.BikeConfig.BikeID == bike.BikeConfig.BikeID;
					}
			);
			if (currentBike != null)
			{
				currentBike.PaintJobConfig = bike.PaintJobConfig;
			}
		}
	}
				
	public Bike GetRandomUnlockedBike() 
    {
		// Copies the inventory so the promo filter below does not remove bikes from the profile's
		// own list.
		List<Bike> bikesInUserInventory = new List<Bike>(_profile.GetBikeInventory());
		if ( !AutoSingleton<PRTCrossPromoManager>.Instance.ArePromoBikesAvailable() )
		{
			bikesInUserInventory.RemoveAll(b=>AutoSingleton<PRTCrossPromoManager>.Instance.IsPromoBike(b));
		}
		
		if(bikesInUserInventory != null && bikesInUserInventory.Count > 0)
		{
	    	return bikesInUserInventory[UnityEngine.Random.Range(0, bikesInUserInventory.Count)];
		}

		return null;
	}
		
	public List<Bike> GetAllBikes()
	{
		return _allBikes;
	}
	
	public List<Bike> GetUnlockedBikes()
	{
		SyncAllBikesWithProfile();
		
		List<Bike> unlockedBikes = new List<Bike>();
		LicenseID currentLicense = MissionManager.GetCurrentLicenseID();
		
		foreach(Bike bike in _allBikes)
		{
			if(_profile.HasBike(bike))
			{				
				// Owned bikes more than one license above the current one stay hidden unless the
				// current license is PRT: with current license N, a bike at N+1 shows and one at
				// N+2 does not.
				if (currentLicense != LicenseID.PRT && (bike.BikeConfig.LicenseID > currentLicense + 1))
				{
					continue;
				}
                
				unlockedBikes.Add(bike);
			}
		}
		
		return unlockedBikes;
	}
	
	public List<Bike> GetLockedBikes()
	{
		SyncAllBikesWithProfile();
		
		List<Bike> lockedBikes = new List<Bike>();

		foreach(Bike bike in _allBikes)
		{
			if(!_profile.HasBike(bike))
			{
				// Only unowned bikes at license CCPlus or below count as locked, so higher unowned
				// bikes appear in neither list.
				if ( bike.BikeConfig.LicenseID <= LicenseID.CCPlus )
				{
					lockedBikes.Add(bike);
				}								
			}
		}
		
		return lockedBikes;
	}
	
	public void UnlockBike(Bike bike)
	{	
		_profile.AddBike(bike);	
	}
	
	public bool IsBikeUnlocked(Bike bike)
	{
		return _profile.HasBike(bike);
	}
	
	public void AddPaintJob(string paintJobID)
	{
		_profile.AddPaintJob(paintJobID);	
	}
	
	public PaintJobConfig GetBikePaintJob(Bike bike)
	{
		return _profile.GetBikePaintJob(bike);	
	}
	
	public void SetBikePaintJob(Bike bike, PaintJobConfig paintJobConfig)
	{
		_profile.SetBikePaintJob(bike, paintJobConfig);
	}
	
	public bool IsPaintJobUnlocked(string paintJobID)
	{
		return _profile.HasPaintJob(paintJobID);
	}
	
	public void Save()
	{
		_profile.Save();
	}
	
	public int GetMaxSpeedSetting()
	{
		int maxSpeed = 0;
		
		Dictionary<string, PaintJobConfig> paintJobConfigs = Database.PaintJobsDB.GetConfigs();
		
		foreach(Bike bike in _allBikes)
		{			
			foreach(PaintJobConfig paintJobConfig in paintJobConfigs.Values)
			{
				// Checks every paint job belonging to the bike and keeps the highest
				// base-plus-paint-job value, or 0 when nothing matches; the flip and boost
				// versions below work the same way.
				if(paintJobConfig.BikeID == bike.BikeConfig.BikeID)
				{
					maxSpeed = Mathf.Max(maxSpeed, bike.BikeConfig.Speed + paintJobConfig.Speed);
				}
			}
		}
		
		return maxSpeed;
	}
	
	public int GetMaxFlipSetting()
	{
		int maxFlip = 0;
		
		Dictionary<string, PaintJobConfig> paintJobConfigs = Database.PaintJobsDB.GetConfigs();
		
		foreach(Bike bike in _allBikes)
		{			
			foreach(PaintJobConfig paintJobConfig in paintJobConfigs.Values)
			{
				if(paintJobConfig.BikeID == bike.BikeConfig.BikeID)
				{
					maxFlip = Mathf.Max(maxFlip, bike.BikeConfig.Flip + paintJobConfig.Flip);
				}
			}
		}
		
		return maxFlip;
	}
	
	public int GetMaxBoostSetting()
	{
		int maxBoost = 0;
		
		Dictionary<string, PaintJobConfig> paintJobConfigs = Database.PaintJobsDB.GetConfigs();
		
		foreach(Bike bike in _allBikes)
		{			
			foreach(PaintJobConfig paintJobConfig in paintJobConfigs.Values)
			{
				if(paintJobConfig.BikeID == bike.BikeConfig.BikeID)
				{
					maxBoost = Mathf.Max(maxBoost, bike.BikeConfig.Boost + paintJobConfig.Boost);
				}
			}
		}
		
		return maxBoost;
	}
}
