/*
 * Checks that the game's progress is kept and changed correctly: garage bikes and paint jobs,
 * licences raised by missions, loot spending, XP levels and rewards, run stats, achievements,
 * battery refill, cloud save and conflict choice, local scores and locations. Most tests call
 * Boot, which resets the engine, loads a save hashtable into Preference, creates Database,
 * PersistenceManager and MissionManager, and steps one frame. Saving is tested by destroying a
 * manager's GameObject and stepping a frame. The next AutoSingleton read then yields a new
 * instance that has to load from Preference. The "Engine" xUnit collection keeps these tests from
 * running in parallel with other tests that share the static host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class ProgressionTests {

	/// <summary>
	/// Exposes only the provider's protected score cache, so a test can read what a newly made
	/// provider loaded from the save.
	/// </summary>
	private class LocalScores : ScoreProviderLocal {
		public Dictionary<LeaderboardType, List<LeaderboardScore>> Cache { get { return _scoresCache; } }
	}

	/// <summary>A fresh engine and save, the tables loaded and the persistent managers up, as at the start.</summary>
	private static void Boot(Hashtable save = null) {
		TestHost.Fresh();
		// A null save becomes an empty Hashtable, so a test starts with no progress unless it
		// passes keys to preload.
		Preference.OverwriteData(save ?? new Hashtable());
		AutoSingleton<Database>.Instance.Create();
		AutoSingleton<PersistenceManager>.Instance.Create();
		AutoSingleton<MissionManager>.Instance.Create();
		Host.Step();
	}

	private static Bike GetBike(string id) {
		// Searches all bikes, locked or not; an id that is not in the tables gives null.
		return AutoSingleton<BikesManager>.Instance.GetAllBikes().Find(b => b.BikeConfig.BikeID == id);
	}

	private static string[] Ids(List<Bike> bikes) {
		return bikes.ConvertAll(b => b.BikeConfig.BikeID).ToArray();
	}

	private static LootItem Buck {
		// Builds a new buck item on each read; tests use it both to add bucks and to look up the
		// balance.
		get { return LootItemFactory.Create(LootItemType.buck); }
	}

	[Fact]
	public void GarageGrantsFreeBikesKeepsOwnedOnesAndPaintJobsInTheSave() {
		Boot();
		BikesManager garage = AutoSingleton<BikesManager>.Instance;
		// The tables hold 8 bikes, and a new save owns only "free".
		Assert.Equal(8, garage.GetAllBikes().Count);
		Assert.Equal(new[] { "free" }, Ids(garage.GetUnlockedBikes()));
		garage.UnlockBike(GetBike("dirt450"));
		garage.UnlockBike(GetBike("daredevil"));
		garage.AddPaintJob("Dirt450ccOrange");
		garage.SetBikePaintJob(GetBike("dirt450"), Database.PaintJobsDB.GetPaintJobConfig("Dirt450ccOrange"));
		// daredevil is owned but lies above the licence range that is shown, so 50 random draws
		// check that it is never handed out.
		for (int i = 0; i < 50; i++) {
			Assert.NotEqual("daredevil", garage.GetRandomUnlockedBike().BikeConfig.BikeID);
		}
		Assert.Equal(new[] { 12, 10, 12 }, new[] { garage.GetMaxSpeedSetting(), garage.GetMaxFlipSetting(), garage.GetMaxBoostSetting() });

		// After the destroy and one frame, Instance is a new object that has to rebuild owned
		// bikes and paint jobs from the save; daredevil stays hidden as before.
		UnityEngine.Object.Destroy(garage.gameObject);
		Host.Step();
		garage = AutoSingleton<BikesManager>.Instance;
		Assert.Equal(new[] { "free", "dirt450" }, Ids(garage.GetUnlockedBikes()));
		Assert.Equal("Dirt450ccOrange", garage.GetBikePaintJob(GetBike("dirt450")).PaintJobID);
		Assert.True(garage.IsPaintJobUnlocked("Dirt450ccOrange"));
		// Yellow was never added, so owning the bike does not unlock that paint job.
		Assert.False(garage.IsPaintJobUnlocked("Dirt450ccYellow"));
	}

	[Fact]
	public void OwnedBikesShowUpToOneLicenceAboveTheCurrentOneWhichMissionsRaise() {
		Boot();
		BikesManager garage = AutoSingleton<BikesManager>.Instance;
		foreach (string id in new[] { "cream", "country", "daredevil" }) {
			garage.UnlockBike(GetBike(id));
		}
		// At licence D cream shows but the owned country does not; once the missions raise the
		// licence to C, country comes into range.
		Assert.Equal(LicenseID.D, MissionManager.GetCurrentLicenseID());
		Assert.Equal(new[] { "free", "cream" }, Ids(garage.GetUnlockedBikes()));
		Assert.DoesNotContain("daredevil", Ids(garage.GetLockedBikes()));

		// A run of 250 m with 6 stunts and a backflip does the three D missions.
		Bike bike = GetBike("free");
		GameStatsManager stats = AutoSingleton<GameStatsManager>.Instance;
		stats.OnGameStarted(bike);
		GameEvents.OnGameRecordStart();
		stats.CurrentRun.RecordMaxDistance(bike, 250f);
		stats.CurrentRun.RecordNumberOfStunts(bike, 6);
		GameEvents.OnStunt(new Stunt(StuntID.backFlip, Database.StuntsDB.GetStuntConfig(StuntID.backFlip)));
		// No stamp is counted mid-run; the licence only changes once the game has ended.
		Assert.Equal(0, MissionManager.GetStampCount());
		GameEvents.OnGameEnded(250, 0, 0, 0, 0, 1, 0, "free");
		Assert.Equal(LicenseID.C, MissionManager.GetCurrentLicenseID());
		Assert.Equal(new[] { "free", "cream", "country" }, Ids(garage.GetUnlockedBikes()));
	}

	[Fact]
	public void LootIsAddedSpentAndSavedAndAPriceTooHighTakesTheFailurePath() {
		Boot();
		LootManager loot = AutoSingleton<LootManager>.Instance;
		loot.Add(new Inventory(Buck, 500));
		Assert.False(loot.KnowsItem(LootItemFactory.Create("starDoubler")));
		bool paid = false;
		Price price = null;
		// 1500 bucks against a balance of 500: the success action is not called, the failure
		// callback receives the price asked, and the balance stays as it was.
		loot.Expense(new Price(Buck, 1500), () => paid = true, (p, retry, cancel) => price = p, true);
		Assert.False(paid);
		Assert.Equal(1500, price.Amount);
		Assert.Equal(500, loot.Get(Buck).Amount);

		loot.Expense(new Price(Buck, 200), () => paid = true, (p, retry, cancel) => { }, true);
		Assert.True(paid);
		Assert.Equal(2, AutoSingleton<PersistenceManager>.Instance.BucksTransactionCount);
		// The loot save is JSON under the "LootManager" key and holds item balances, here 500 -
		// 200 = 300 bucks.
		Assert.Equal("{\"LootInventory\":{\"buck\":300}}", Preference.GetString("LootManager", ""));
	}

	[Fact]
	public void XPAcrossTwoLevelsGivesOneRewardListALevelAndTheRewardsRedeem() {
		Boot();
		LevelsManager levels = AutoSingleton<LevelsManager>.Instance;
		Assert.False(levels.RegisterXP(50));
		Assert.Empty(levels.GetCurrentLevelUpRewards());
		// Adding 300 makes 350 XP and crosses two levels to reach level 3. There is one reward
		// list per level gained, 200 then 300 bucks, and redeeming both gives 500.
		Assert.True(levels.RegisterXP(300));
		Assert.Equal(3, levels.Current.Value);
		Assert.Equal(350, levels.Current.GetXP());
		List<List<Reward>> rewards = levels.GetCurrentLevelUpRewards();
		Assert.Equal(new[] { 200, 300 }, rewards.Select(r => r.Single().GetAmount()).ToArray());
		rewards.ForEach(list => list.ForEach(r => r.Redeem()));
		Assert.Equal(500, AutoSingleton<LootManager>.Instance.Get(Buck).Amount);
		// The XP total is also written into the cloud private data under "XP".
		Assert.Equal(350, JsonUtil.ExtractInt(GameCloud.GetPrivateData(), "XP", 0));
	}

	[Fact]
	public void ARunsStatsFoldIntoTheSavedOverallStats() {
		Boot();
		GameStatsManager stats = AutoSingleton<GameStatsManager>.Instance;
		Bike bike = GetBike("free");
		foreach (int[] run in new[] { new[] { 320, 12, 4 }, new[] { 250, 20, 9 } }) {
			stats.OnGameStarted(bike);
			// Distance is fed in 10 m steps up to and including the run length, so the first run's
			// max is 320 and the second's is 250.
			for (int x = 0; x <= run[0]; x += 10) {
				stats.CurrentRun.RecordMaxDistance(bike, x);
			}
			stats.CurrentRun.RecordStarsMadeByBike(bike, run[1]);
			stats.CurrentRun.RecordBucksMadeByBike(bike, run[2]);
			stats.CurrentRun.RecordNumberOfStunts(bike, 3);
			stats.EndGame(bike);
		}
		Assert.Equal(250, stats.CurrentRun.GetValue(bike, GameStats.BikeStats.Type.maxDistance));

		// The reload checks the fold-in: max distance is the larger run (320), max bucks 9, total
		// distance 320 + 250 = 570, stars 12 + 20 = 32, stunts 3 + 3 = 6.
		UnityEngine.Object.Destroy(stats.gameObject);
		Host.Step();
		GameStats overall = AutoSingleton<GameStatsManager>.Instance.Overall;
		Assert.Equal(320, overall.GetMax(GameStats.BikeStats.Type.maxDistance));
		Assert.Equal(9, overall.GetMax(GameStats.BikeStats.Type.bucksPickedUp));
		Assert.Equal(570f, overall.GetTotal(GameStats.BikeStats.Type.totalDistance));
		Assert.Equal(32, overall.GetValue(bike, GameStats.BikeStats.Type.totalStars));
		Assert.Equal(6, overall.GetValue(bike, GameStats.BikeStats.Type.numberOfStunts));
	}

	[Fact]
	public void AchievementsAreSavedLocallyAndSentToGooglePlayAfterSignInOnlyWhenProgressRises() {
		Boot();
		const string level5 = "CgkI7LGVoeMeEAIQAA", longTrip = "CgkI7LGVoeMeEAIQCg";
		// Registers the two achievements with PlayGameServices, with totals of 100 steps and 1
		// step.
		PlayGameServices.AddAchievement(level5, 100);
		PlayGameServices.AddAchievement(longTrip, 1);
		AchievementsManager achievements = AutoSingleton<AchievementsManager>.Instance;
		// Before sign-in the score achievement's progress is kept only in the local ACHIEVEMENTS
		// save, and no steps reach Google Play.
		achievements.CheckScoreAchievement(12000);
		Assert.Contains("extremeBikeTrip\":100", JsonUtil.ExtractString(Preference.Data(), "ACHIEVEMENTS", ""));
		Assert.All(PlayGameServices.getAllAchievementMetadata(), m => Assert.Equal(0, m.completedSteps));

		AutoSingleton<SocialManager>.Instance.AuthenticateGooglePlay();
		Assert.True(AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.googlePlay));
		Func<string, int> steps = id => PlayGameServices.getAllAchievementMetadata().Find(m => m.achievementId == id).completedSteps;
		// Level 3 sends 60 of 100 steps. The lower level 2 sends nothing, and level 4 raises the
		// count to 80.
		achievements.CheckLevelAchievements(3);
		Assert.Equal(60, steps(level5));
		achievements.CheckLevelAchievements(2);
		Assert.Equal(60, steps(level5));
		achievements.CheckLevelAchievements(4);
		Assert.Equal(80, steps(level5));
		achievements.CheckScoreAchievement(12000);
		Assert.Equal(1, steps(longTrip));
	}

	[Fact]
	public void BatteriesRefillOneAnIntervalWhileBelowTheMaximumAndCountTimeAwayOnResume() {
		Boot();
		GadgetsManager gadgets = AutoSingleton<GadgetsManager>.Instance;
		Assert.Equal(0, gadgets.Batteries);
		// 901 seconds of frames add exactly one battery, which is kept in the loot inventory.
		Host.Run(901f);
		Assert.Equal(1, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("battery")).Amount);

		// Pausing writes EnergySuspendDate. Moving it back 1000 s before resuming counts 1000 s
		// away and adds one more battery.
		Host.SendApplicationPause(true);
		DateTime suspended = DateTime.Parse(Preference.GetString("EnergySuspendDate", ""));
		Preference.SetString("EnergySuspendDate", suspended.AddSeconds(-1000).ToString());
		Host.SendApplicationPause(false);
		Assert.Equal(2, gadgets.Batteries);

		// A refill reaches the maximum and the timer reads "Full". Using the jetpack costs one
		// battery (10 to 9) and restarts the timer.
		gadgets.RefillBatteries();
		Assert.Equal("Full", gadgets.GetRemainingTimeString());
		gadgets.GetGadget(GadgetID.jetPack).Activate();
		Assert.Equal(9, gadgets.Batteries);
		Assert.NotEqual("Full", gadgets.GetRemainingTimeString());
	}

	/// <summary>
	/// Rows give the batteries held, the seconds left on the saved timer, the seconds away, the
	/// batteries expected and the seconds to the next one. Row one: 300 s fill the first battery,
	/// and the 1700 s left cover one 900 s interval with 800 s toward the next, so 100 s remain and
	/// the count is 2. Row two: 200 s fall short of 300, so 100 s remain. Row three: the count
	/// stops at 10, so no timer is checked.
	/// </summary>
	[Theory]
	[InlineData(0, 300, 2000, 2, 100)]
	[InlineData(0, 300, 200, 0, 100)]
	[InlineData(9, 300, 9000, 10, 0)]
	public void TimeAwayAddsTheBatteriesItCoversAndCarriesTheRest(int batteries, int remaining, int secondsAway, int expected, int nextIn) {
		Boot();
		AutoSingleton<LootManager>.Instance.Set(new Inventory(LootItemFactory.Create("battery"), batteries));
		Preference.Data()["EnergyRemainingSeconds"] = remaining;
		Preference.SetString("EnergySuspendDate", DateTime.UtcNow.AddSeconds(-secondsAway).ToString());
		// The manager is read after the save values are set, so its count includes the time away.
		GadgetsManager gadgets = AutoSingleton<GadgetsManager>.Instance;
		Assert.Equal(expected, gadgets.Batteries);
		if (expected < 10) {
			// Two seconds of slack cover the time that passes between writing the suspend date and
			// reading the timer.
			Assert.InRange(gadgets.GetTimerSecondsRemaining(), nextIn - 2, nextIn);
		}
	}

	[Fact]
	public void CloudSaveGivesCredentialsAndDataAndAnOverwriteKeepsTheFacebookKeys() {
		// The save starts with backend credentials (Rid r1), so CreateCredentials has an id to
		// return.
		Boot(new Hashtable { { "Backend", "{\"Rid\":\"r1\",\"Rpwd\":\"p1\"}" } });
		AutoSingleton<GameFacebookManager>.Instance.Login(null, false, null);
		Credentials credentials = GameCloud.CreateCredentials();
		Assert.Equal("r1", credentials.Rid);
		Assert.Equal(AutoSingleton<SocialManager>.Instance.GetFacebookID(), credentials.FacebookId);
		Assert.NotEmpty(credentials.FacebookToken);
		Assert.Equal("headDefault", GameCloud.GetPublicData()["headSkinID"]);
		Assert.True(GameCloud.CanUseCloud());

		AutoSingleton<LootManager>.Instance.Add(new Inventory(Buck, 10));
		// XP 1000 gives level 5, and the 42 bucks replace the 10 held rather than being added to
		// them; the Facebook id survives but the Backend key does not.
		GameCloud.OnOverwriteData(new Hashtable { { "XP", 1000 }, { "LootManager", "{\"LootInventory\":{\"buck\":42}}" } });
		Host.Step();
		Assert.Equal(5, AutoSingleton<LevelsManager>.Instance.Current.Value);
		Assert.Equal(42, AutoSingleton<LootManager>.Instance.Get(Buck).Amount);
		Assert.Equal(credentials.FacebookId, AutoSingleton<SocialManager>.Instance.GetFacebookID());
		Assert.Null(Preference.Data()["Backend"]);
	}

	[Fact]
	public void SigningInRestoresABetterCloudCopyAndPutsThisDevicesOverAWorseOne() {
		TestHost.Boot();
		// The account ids are built from the machine's user name. The Google profile is strong (XP
		// 1000) and the Facebook one weak (XP 10).
		string google = "g-" + Environment.UserName, facebook = "fb-" + Environment.UserName;
		GameServer.PutProfile(google, new Hashtable { { "XP", 1000 }, { "LootManager", "{\"LootInventory\":{\"buck\":42}}" } }, new Hashtable());
		GameServer.PutProfile(facebook, new Hashtable { { "XP", 10 } }, new Hashtable());
		Host.Run(1f);
		// Google Play sign-in finds the cloud copy better than the new local one and restores it.
		TestHost.TapOn("text \"Google Play\"");
		Host.Run(1f);
		Assert.Equal(5, AutoSingleton<LevelsManager>.Instance.Current.Value);
		Assert.Equal(42, AutoSingleton<LootManager>.Instance.Get(Buck).Amount);
		Assert.DoesNotContain("iconLock", Host.ListScreen());

		// The Facebook login finds its cloud copy worse, so this device's profile is written over
		// it.
		TestHost.TapOn("text \"Login\"");
		Assert.Equal(5, AutoSingleton<LevelsManager>.Instance.Current.Value);
		Assert.Equal(1000, GameServer.GetProfile(facebook).ExtractHashtable("PrivateData").ExtractInt("XP", 0));
	}

	/// <summary>
	/// The local side has 100 XP and two buck adds, so 2 transactions and 50 bucks. Worked through:
	/// XP 101 wins and 99 loses. At equal XP, 3 transactions win and 1 loses despite 999 bucks. At
	/// 2 transactions each, 51 bucks win, while 50 ties and keeps the local copy.
	/// </summary>
	[Theory]
	[InlineData(101, 0, 0, true)]
	[InlineData(99, 9, 999, false)]
	[InlineData(100, 3, 0, true)]
	[InlineData(100, 1, 999, false)]
	[InlineData(100, 2, 51, true)]
	[InlineData(100, 2, 50, false)]
	public void AConflictGoesToMoreXPThenMoreBucksTransactionsThenMoreBucks(int xp, int transactions, int bucks, bool takeCloud) {
		Boot();
		AutoSingleton<LevelsManager>.Instance.RegisterXP(100);
		AutoSingleton<LootManager>.Instance.Add(new Inventory(Buck, 20));
		AutoSingleton<LootManager>.Instance.Add(new Inventory(Buck, 30));
		Hashtable cloud = new Hashtable { { "XP", xp }, { "_bucksTransactionCount", transactions }, { "LootManager", "{\"LootInventory\":{\"buck\":" + bucks + "}}" } };
		Assert.Equal(takeCloud, GameCloud.AutoResolveProfileConflict(new HashedProfileData { PrivateData = cloud }));
	}

	[Fact]
	public void ALocalScoreIsKeptOnlyWhenItBeatsTheSavedOneAndReadBack() {
		Boot();
		LocalScores scores = new LocalScores();
		// 200 does not beat the saved 300, so 300 stays with bike free. For best1kTime the lower
		// time, 40, wins over 55.
		scores.SubmitScore(LeaderboardType.longestDistance, "", 300, "free");
		scores.SubmitScore(LeaderboardType.longestDistance, "", 200, "dirt450");
		scores.SubmitScore(new List<Score> {
			new Score { Type = LeaderboardType.best1kTime, Value = 40, Meta = "free" },
			new Score { Type = LeaderboardType.best1kTime, Value = 55, Meta = "free" }
		});

		// A new provider reads the scores back from the save; best5kTime was never submitted and
		// has no entry.
		LocalScores next = new LocalScores();
		Assert.Equal(new long[] { 300, 40 }, new[] { next.Cache[LeaderboardType.longestDistance][0]._value, next.Cache[LeaderboardType.best1kTime][0]._value });
		Assert.Equal("free", next.Cache[LeaderboardType.longestDistance][0]._bikeID);
		Assert.False(next.Cache.ContainsKey(LeaderboardType.best5kTime));
	}

	[Fact]
	public void LocationsAreCreatedByIdAtRandomAndAll() {
		Boot();
		// A bare GameObject with a Location is registered as the Desert prefab, so it is the only
		// location the factory finds.
		GameObject prefab = new GameObject("Desert");
		prefab.AddComponent<Location>();
		Host.RegisterPrefab("Locations/Desert", prefab);
		Assert.Equal("Desert", LocationFactory.Create("Desert").DisplayName);
		Assert.Null(LocationFactory.Create("Moon"));
		Assert.Equal("Desert", LocationFactory.CreateRandom(true).ID);
		Assert.Equal(new[] { "Desert" }, LocationFactory.GetAllLocations().ConvertAll(l => l.ID).ToArray());
	}
}
