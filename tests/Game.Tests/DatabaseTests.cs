/*
 * Checks where the Database tables get their rows at boot: the bundled tables, a snapshot put on
 * GameServer, and a copy saved in PlayerPrefs under the table's name. Each test calls
 * TestHost.Fresh before it sets Host.PrefsPath or server content, and then TestHost.Start, so that
 * boot reads that state. FRENZY_TIMER is compared with the bundled 45 to tell which source won.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class DatabaseTests {

	/// <summary>
	/// The column row of a KeyValues table; each later row is a tab-separated key and value, as in
	/// FRENZY_TIMER\t120.
	/// </summary>
	private const string Header = "Key\tValue\n";

	/// <summary>
	/// A new file name on each call keeps the saved prefs of each test apart; it is returned so a
	/// later boot can read the same file.
	/// </summary>
	private static string TempPrefs() {
		string path = Path.Combine(Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
		Host.PrefsPath = path;
		return path;
	}

	/// <summary>
	/// PrefsPath is set again after Fresh and before Start, so this boot reads what the earlier
	/// boot saved.
	/// </summary>
	private static void Restart(string prefs) {
		TestHost.Fresh();
		Host.PrefsPath = prefs;
		TestHost.Start();
	}

	[Fact]
	public void BootLoadsBundledTablesThenServerSnapshotWhichIsCachedForTheNextStart() {
		TestHost.Fresh();
		string prefs = TempPrefs();
		TestHost.Start();
		Assert.Equal(45, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));
		Assert.NotEmpty(Database.BikesDB.GetConfigs());

		TestHost.Fresh();
		Host.PrefsPath = prefs;
		GameServer.PutConfig("KeyValues", Header + "FRENZY_TIMER\t120\n");
		GameServer.PutConfig("NotAConfig", Header);
		TestHost.Start();
		Assert.Equal(120, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));

		// No PutConfig comes before this boot, yet it still reads 120 from the prefs file.
		Restart(prefs);
		Assert.Equal(120, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));
		File.Delete(prefs);
	}

	[Fact]
	public void ResumeAfterAPauseRefreshesOnlyWhenLongEnough() {
		TestHost.Fresh();
		TestHost.Start();
		GameServer.PutConfig("KeyValues", Header + "FRENZY_TIMER\t99\n");
		// A resume right after a pause is too short to refresh, so the server's 99 is not taken.
		Host.SendApplicationPause(true);
		Host.SendApplicationPause(false);
		Assert.Equal(45, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));

		// With no recorded pause the time away counts from the start of time.
		TestHost.Fresh();
		TestHost.Start();
		GameServer.PutConfig("KeyValues", Header + "FRENZY_TIMER\t99\n");
		Host.SendApplicationPause(false);
		Assert.Equal(99, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));
	}

	[Fact]
	public void ContentIsRejectedOnVersionOrHashMismatch() {
		TestHost.Fresh();
		var good = new DatabaseContent("KeyValues", GameVersion.VERSION, Header);
		Assert.True(good.IsValid());
		Assert.False(new DatabaseContent("KeyValues", "0.0.1-other", Header).IsValid());

		Hashtable tampered = good.ToJsonData();
		tampered[ DatabaseContent.ContentKey ] = Header + "FRENZY_TIMER\t1\n";
		Assert.False(DatabaseContent.FromJsonData(tampered).IsValid());
		Assert.Null(DatabaseContent.FromJsonData(null));
	}

	[Fact]
	public void TamperedCachedCopyFallsBackToTheBundledTable() {
		TestHost.Fresh();
		Hashtable cached = new DatabaseContent("KeyValues", GameVersion.VERSION, Header + "FRENZY_TIMER\t7\n").ToJsonData();
		// The content no longer matches the one built with 7, so the boot keeps the bundled 45,
		// not 7 or 8.
		cached[ DatabaseContent.ContentKey ] = Header + "FRENZY_TIMER\t8\n";
		PlayerPrefs.SetString("KeyValues", MiniJsonExtensions.toJson(cached));
		TestHost.Start();
		Assert.Equal(45, Database.KeyValuesDB.Get(FRENZY.TIMER, 0));
	}

	[Fact]
	public void ContentThatFailsToParseIsNotCached() {
		TestHost.Fresh();
		TestHost.Start();
		// Two enabled rows with the same BikeID fail the load, so nothing is written under Bikes.
		string row = "BikeID\tEnabled\nsame\t1\nsame\t1\n";
		Database.BikesDB.Load(new DatabaseContent("Bikes", GameVersion.VERSION, row));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("Bikes", string.Empty));

		// A disabled duplicate is left out and does not fail the table.
		Database.BikesDB.Load(new DatabaseContent("Bikes", GameVersion.VERSION, "BikeID\tEnabled\nsame\t1\nsame\t0\n"));
		Assert.Single(Database.BikesDB.GetConfigs());
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("Bikes", string.Empty));
	}

	[Fact]
	public void KeyValuesGiveTheDefaultForAMissingKeyAndConvertTypes() {
		TestHost.Fresh();
		TestHost.Start();
		Database.KeyValuesDB.Load(new DatabaseContent("KeyValues", GameVersion.VERSION, Header + "A\t2.5\nB\t1\nC\ttext\n"));
		// The type of the default picks the conversion: 2.5 as a float, 1 as true, text as a
		// string.
		Assert.Equal(7, Database.KeyValuesDB.Get("missing", 7));
		Assert.Equal(2.5f, Database.KeyValuesDB.Get("A", 0f));
		Assert.True(Database.KeyValuesDB.Get("B", false));
		Assert.Equal("text", Database.KeyValuesDB.Get("C", string.Empty));
	}
}
