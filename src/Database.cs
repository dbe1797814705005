/*
 * Creates every config database once at startup, keeps them registered by config name, and routes
 * downloaded content to the matching one. OnAwake builds the databases, whose constructors load
 * from cached prefs or bundled resources. It then subscribes LoadDatabase to content events and
 * asks DatabaseDownloader for fresh configs, asking again after a long pause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Database : AutoSingleton<Database> {

	public static KeyValuesDatabase KeyValuesDB { get; private set; }
	public static StringsDatabase StringsDB { get; private set; }
	public static LootItemsDatabase LootItemsDB { get; private set; }
	public static LevelsDatabase LevelsDB { get; private set; }
	public static BikesDatabase BikesDB { get; private set; }
	public static PickupsDatabase PickupsDB { get; private set; }
	public static LocationsDatabase LocationsDB { get; private set; }
	public static MissionsDatabase MissionsDB { get; private set; }
	public static StuntsDatabase StuntsDB { get; private set; }
	public static PowerupsDatabase PowerupsDB { get; private set; }
	public static ActionPropsDatabase ActionPropsDB { get; private set; }
	public static CollectiblesDatabase CollectiblesDB { get; private set; }
	public static IAPDatabase IAPDB { get; private set; }
	public static ShopDatabase ShopDB { get; private set; }
	public static PaintJobsDatabase PaintJobsDB { get; private set; }
	public static SkinsDatabase SkinsDB { get; private set; }
	public static LicensesDatabase LicensesDB { get; private set; }
	public static GadgetsDatabase GadgetsDB { get; private set; }

	private Dictionary<string, BackedDatabase> _databases;

	private DateTime _timeLastPause;
	/// <summary>
	/// The handler is attached before the download is requested, so content delivered by that
	/// request finds LoadDatabase subscribed.
	/// </summary>
	protected override void OnAwake() {
		DontDestroyOnLoad(gameObject);
		CreateDatabases();
		SystemEvents.DatabaseContentLoadedEvent += LoadDatabase;
		AutoSingleton<DatabaseDownloader>.Instance.DownloadCachedDatabaseConfigs();
		base.OnAwake();
	}

	public void RegisterDatabase(string configId, BackedDatabase database) {
		// The indexer overwrites, so a second database with the same config name replaces the
		// first.
		_databases[ configId ] = database;
	}
	
	private void CreateDatabases() {
		// Allocated first because each BackedDatabase constructor below calls RegisterDatabase,
		// which writes into this dictionary.
		_databases = new Dictionary<string, BackedDatabase>();

		KeyValuesDB = new KeyValuesDatabase();
		StringsDB = new StringsDatabase();
		LootItemsDB = new LootItemsDatabase();
		LevelsDB = new LevelsDatabase();
		BikesDB = new BikesDatabase();
		PickupsDB = new PickupsDatabase();
		LocationsDB = new LocationsDatabase();
		MissionsDB = new MissionsDatabase();
		StuntsDB = new StuntsDatabase();
		PowerupsDB = new PowerupsDatabase();
		ActionPropsDB = new ActionPropsDatabase();
		CollectiblesDB = new CollectiblesDatabase();
		PaintJobsDB = new PaintJobsDatabase();
		SkinsDB = new SkinsDatabase();
		IAPDB = new IAPDatabase();
		ShopDB = new ShopDatabase();
		LicensesDB = new LicensesDatabase();
		GadgetsDB = new GadgetsDatabase();

		SystemEvents.OnKeyValuesDatabaseCreation();
	}
	
	private void LoadDatabase(DatabaseContent databaseContent) {
		string configId = databaseContent.ConfigId;
		if (_databases.ContainsKey(configId)) {
			// Load validates and parses the content and caches it in PlayerPrefs only on success;
			// the loaded event below is raised either way.
			_databases[configId].Load(databaseContent);
			SystemEvents.OnDatabaseLoadedEvent(configId);
		} else {
			Debug.LogWarning("Asked to load a database the game doesn't know about: " + configId);
		}
	}

	public void OnApplicationPause(bool pause) {
		if (pause) {
			
			_timeLastPause = DateTime.UtcNow;
			
		} else {
			// If no pause was recorded, _timeLastPause is DateTime.MinValue and the elapsed time
			// is huge, so a refresh follows. Example: resuming 12 seconds after pausing
			// re-downloads, while resuming after 8 seconds does not.
			TimeSpan elapsedTime = DateTime.UtcNow - _timeLastPause;
			if (elapsedTime.TotalSeconds > 10) {
				AutoSingleton<DatabaseDownloader>.Instance.DownloadCachedDatabaseConfigs();
			}
		}
	}

}
