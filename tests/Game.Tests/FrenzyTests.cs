/*
 * Drives the game through the test host to check Frenzy timed runs, single-player rides, XP and
 * level-ups, the next-run timer and the slam tutorial. Each test starts with TestHost.Boot,
 * sometimes with key/value overrides such as FRENZY_TIMER, then advances with Host.Run,
 * Host.RunFrames or Host.Step. It reads state back from the singletons and from Host.ListScreen,
 * whose text Shows searches. TimedRun opens a run through FrenzyModeManager.HandleAccess, records
 * pickups on the current GameStats and runs until the end-run menu is on top of the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FrenzyTests {

	private static MetroMenuStack Stack {
		get { return AutoSingleton<MetroMenuStack>.Instance; }
	}

	private static GameStats Run {
		get { return AutoSingleton<GameStatsManager>.Instance.CurrentRun; }
	}

	/// <summary>
	/// The closing " at (" makes the match exact, so "text \"0:03\"" does not also match a longer
	/// text that starts with 0:03.
	/// </summary>
	private static bool Shows(string what) {
		return Host.ListScreen().Contains(what + " at (");
	}

	/// <summary>
	/// How many the player owns of the loot item built from an id such as "star" or "buck".
	/// </summary>
	private static int Amount(string id) {
		return AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create(id)).Amount;
	}

	private static int XP {
		get { return AutoSingleton<LevelsManager>.Instance.Current.GetXP(); }
	}

	/// <summary>A timed run started at the gate, with the pickups given during the ride, up to the end screen.</summary>
	private static BikeController TimedRun(int stars = 0, int bucks = 0, int stunts = 0) {
		Assert.True(AutoSingleton<FrenzyModeManager>.Instance.HandleAccess());
		Host.RunFrames(3);
		BikeController bike = UnityEngine.Object.FindObjectOfType<BikeController>();
		// The ride can pick up more than these counts on its own, so callers read totals back from
		// Run and assert at least what was recorded.
		Run.RecordStarsMadeByBike(bike.Bike, stars);
		Run.RecordBucksMadeByBike(bike.Bike, bucks);
		Run.RecordNumberOfStunts(bike.Bike, stunts);
		// The end-run menu must come within 30 seconds of game time, or RunUntil gives up.
		TestHost.RunUntil(() => Stack.Peek() is MetroMenuFrenzyModeEndRun, 30f);
		Host.RunFrames(2);
		return bike;
	}

	// ---- jobs ----

	[Fact]
	public void TimedRunShowsTheTimeLeftCrashesAtTheLimitPaysOutAndEndsOnTheNextRunButton() {
		// FRENZY_TIMER 3 makes the run last three seconds, so after one second the HUD shows 0:03
		// or 0:02; either text is accepted.
		TestHost.Boot("FRENZY_TIMER", "3");
		Assert.True(AutoSingleton<FrenzyModeManager>.Instance.HandleAccess());
		Host.Run(1f);
		Assert.IsType<FrenzyGameHud>(Stack.Peek());
		Assert.True(Shows("text \"0:03\"") || Shows("text \"0:02\""));
		BikeController bike = UnityEngine.Object.FindObjectOfType<BikeController>();
		Run.RecordBucksMadeByBike(bike.Bike, 7);
		TestHost.RunUntil(() => bike.IsCrashed(), 5f);
		// The crash comes at the limit: the game timer then lies between 3 and 3.1 seconds.
		Assert.InRange(AutoSingleton<FrenzyGameManager>.Instance.GetGameTimer(), 3f, 3.1f);
		Host.RunFrames(2);
		Assert.True(bike.RiderController.IsGadgetEnabled);

		TestHost.RunUntil(() => Stack.Peek() is MetroMenuFrenzyModeEndRun, 20f);
		int stars = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.starsPickedUp);
		int run = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.bucksPickedUp);
		// The run's pickups are paid into loot one for one, its bucks become the overall best, and
		// the stats are saved under GameStats.
		Assert.Equal(stars, Amount("star"));
		Assert.Equal(run, Amount("buck"));
		Assert.Equal(run, AutoSingleton<GameStatsManager>.Instance.Overall.GetMax(GameStats.BikeStats.Type.bucksPickedUp));
		Assert.Contains("bucksPickedUp", Preference.GetString("GameStats", ""));
		Host.RunFrames(2);
		Assert.True(XP > 0);
		TestHost.RunUntil(() => Host.ListScreen().Contains("Next run in"), 5f);
		Assert.True(Shows("sprite MenuSprite/iconRestart") && Shows("text \"" + run + "\"") && Shows("sprite GameSprite/iconNewHighScoreEn") && Shows("text \"Bike shop\""));

		// Restart right after a run starts nothing: a popup message is pushed, and Escape closes
		// it.
		TestHost.TapOn("sprite MenuSprite/iconRestart");
		Assert.IsType<MetroPopupMessage>(Stack.Peek());
		TestHost.Press(KeyCode.Escape);
		TestHost.TapOn("text \"Multiplayer\"");
		Assert.True(Shows("text \"Multiplayer locked\""));
		TestHost.Press(KeyCode.Escape);
		TestHost.TapOn("text \"Bike shop\"");
		Host.RunFrames(2);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
	}

	[Fact]
	public void PauseMenuStopsTheRunResumesItAndLeavesOnlyThroughTheProgressLostPopup() {
		TestHost.Boot();
		AutoSingleton<FrenzyModeManager>.Instance.HandleAccess();
		Host.Run(1f);
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<MetroMenuFrenzyPause>(Stack.Peek());
		// While paused, Time.time stays the same across a second of host time.
		float time = Time.time;
		Host.Run(1f);
		Assert.Equal(time, Time.time);
		Assert.True(Shows("text \"Sound FX: on\"") && Shows("text \"Music: on\""));
		TestHost.TapOn("text \"Sound FX: on\"");
		Assert.Equal(0f, AutoSingleton<PersistenceManager>.Instance.SoundsVolume);

		// Change bike first asks to leave the run; the first Escape goes back to the pause menu,
		// the second resumes the HUD, and time runs again.
		TestHost.TapOn("sprite MenuSprite/iconChangeBike");
		Assert.True(Shows("text \"Leave the run?\""));
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<MetroMenuFrenzyPause>(Stack.Peek());
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<FrenzyGameHud>(Stack.Peek());
		Host.Run(1f);
		Assert.True(Time.time > time + 0.9f);

		TestHost.Press(KeyCode.Escape);
		TestHost.TapOn("sprite MenuSprite/iconChangeBike");
		// Home in that popup leaves for the bike selection, and timeScale is back at 1 after the
		// pause.
		TestHost.TapOn("sprite MenuSprite/iconHome");
		Host.RunFrames(2);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SlamTutorialFromItsPopupCountsRealSlamsAndRunsItsContinuation() {
		TestHost.Boot();
		Preference.Data()["XP"] = 150;
		int continued = 0;
		Assert.True(AutoSingleton<TutorialManager>.Instance.MaybeShowTutorial(TutorialType.slamming, () => continued++, true));
		Host.RunFrames(2);
		TestHost.TapOn("text \"Driving test\"");
		Host.RunFrames(2);
		Assert.IsType<SlamTutorialHud>(Stack.Peek());
		Assert.True(Shows("text \"Slams: 0/3\""));
		// Down is held only while the bike is in the air and falling; the loop ends once the
		// continuation runs, or after 1500 steps.
		for (int i = 0; i < 1500 && continued == 0; i++) {
			BikeController bike = UnityEngine.Object.FindObjectOfType<BikeController>();
			Host.HoldKey(KeyCode.DownArrow, !bike.IsTouchingGround() && bike.Rigidbody.velocity.y < 0f);
			Host.Step();
		}
		Host.HoldKey(KeyCode.DownArrow, false);
		Assert.Equal(1, continued);
		Assert.Equal(3, AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount);
	}

	[Fact]
	public void TimedRunsBucksAreKeptOnTheLocalLeaderboardAndShownInItsPanel() {
		TestHost.Boot("FRENZY_TIMER", "3");
		BikeController bike = TimedRun(bucks: 7);
		int run = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.bucksPickedUp);
		// A missing leaderboard entry gives an empty table, and then the score is read as 0.
		Hashtable best = Preference.GetString("LocalLeaderboards", "{}").hashtableFromJson().ExtractHashtable("mostBucksPickedUpSingleRun", new Hashtable());
		Assert.Equal(run, best.ExtractLong("score", 0L));
		Assert.Equal(bike.Bike.BikeConfig.BikeID, best.ExtractString("bikeID"));
		MetroPanelLeaderboards panel = UnityEngine.Object.FindObjectOfType<MetroPanelLeaderboards>();
		Assert.Contains(run.ToString(), panel.GetComponentsInChildren<TextMesh>().Select(t => t.text));
	}

	[Fact]
	public void SinglePlayerRidesTheTappedBikeUntilTheRiderStopsPaysItsPickupsAndReturnsToTheBikeSelection() {
		TestHost.Boot();
		int[] ended = null;
		// Only distance, stars and bucks are kept; RunUntil stops at the first time the event
		// fires.
		GameEvents.GameEndedEvent += (distance, stars, bucks, jump, ragdoll, level, total, bikeID) => ended = new[] { distance, stars, bucks };
		Host.Run(1.5f);
		TestHost.TapOn("text \"Single\\nplayer\"");
		Host.RunFrames(3);
		TestHost.TapOn("text \"Free Rider\"");
		BikeController bike = UnityEngine.Object.FindObjectOfType<BikeController>();
		Assert.Equal("free", bike.Bike.BikeConfig.BikeID);
		TestHost.RunUntil(() => ended != null, 60f);
		Assert.True(bike.IsCrashed() && bike.RiderController.HasStoppedMoving());
		Assert.True(ended[0] > 100 && ended[1] > 0);
		Assert.Equal(ended[1], Amount("star"));
		Assert.Equal(ended[2], Amount("buck"));
		Assert.Equal(ended[0], AutoSingleton<GameStatsManager>.Instance.Overall.GetMax(GameStats.BikeStats.Type.maxDistance));
		Host.RunFrames(3);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
	}

	// ---- rules ----

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 2)]
	public void StarsArePaidDoubledOnlyWhenTheStarDoublerIsKnown(bool doubler, int factor) {
		TestHost.Boot("FRENZY_TIMER", "1");
		if (doubler) {
			AutoSingleton<LootManager>.Instance.Set(new Inventory(LootItemFactory.Create(LootItemType.starDoubler), 1));
		}
		BikeController bike = TimedRun(12, 5);
		// TimedRun records 12 stars, so the payout is at least 12 times the factor.
		int paid = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.starsPickedUp) * factor;
		Assert.True(paid >= 12 * factor);
		Assert.Equal(paid, Amount("star"));
		Assert.Equal(Run.GetValue(bike.Bike, GameStats.BikeStats.Type.bucksPickedUp), Amount("buck"));
		TestHost.RunUntil(() => Shows("sprite MenuSprite/iconRestart"), 5f);
		Assert.Equal(doubler, Shows("sprite GameSprite/x2"));
		Assert.True(Shows("text \"" + paid + "\""));
	}

	[Fact]
	public void XpIsOnePerStuntAndATenthPerMetreWithARewardedPopupPerLevelCrossed() {
		// XP_ONEMETER 0 takes distance out of XP, so XP rises by exactly the stunt count: from 95
		// with 210 recorded stunts it ends between 300 and 599, crossing levels 2 and 3. The two
		// level-ups add 200 + 300 bucks on top of the run's bucks.
		TestHost.Boot("FRENZY_TIMER", "1", "XP_ONEMETER", "0");
		Preference.Data()["XP"] = 95;
		Preference.SetString("tutorial_slamming", "shown");
		BikeController bike = TimedRun(0, 0, 210);
		int bucks = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.bucksPickedUp);
		Assert.Equal(95 + Run.GetValue(bike.Bike, GameStats.BikeStats.Type.numberOfStunts), XP);
		Assert.InRange(XP, 300, 599);
		Assert.Equal(bucks + 200 + 300, Amount("buck"));
		foreach (int level in new[] { 2, 3 }) {
			TestHost.RunUntil(() => Stack.Peek() is MetroPopupRewards, 5f);
			Assert.True(Shows("text \"You reached level " + level + "!\""));
			Host.RunFrames(2);
			TestHost.TapOn("sprite GameSprite/crate");
			TestHost.TapOn("text \"Next\"");
		}
		TestHost.RunUntil(() => Shows("sprite MenuSprite/iconRestart"), 5f);
		Assert.True(Shows("text \"Level 3 - " + XP + " XP\"") && Shows("text \"" + (bucks + 200 + 300) + "\""));
		Assert.False(Shows("sprite MenuSprite/iconLock"));

		TestHost.Boot("FRENZY_TIMER", "1", "XP_STUNT", "2", "XP_ONEMETER", "0.5");
		bike = TimedRun(0, 0, 3);
		int distance = Run.GetValue(bike.Bike, GameStats.BikeStats.Type.maxDistance);
		// Stunts give 2 XP each and each metre gives 0.5, rounded: 3 stunts and 40 m give 6 + 20 =
		// 26.
		Assert.Equal(Mathf.RoundToInt(Run.GetValue(bike.Bike, GameStats.BikeStats.Type.numberOfStunts) * 2f + distance * 0.5f), XP);
	}

	[Fact]
	public void XpBarRaisesEachLevelUpInTurnWhetherItRunsOrIsSkipped() {
		TestHost.Boot();
		foreach (bool skip in new[] { false, true }) {
			// The bar goes from level 1 with 95 XP to level 4 with 700, so it must raise the
			// level-ups 2, 3 and 4.
			MetroStatusBar bar = MetroStatusBar.Create(new Level(1, 95), 0, 0, 0, false);
			List<int> levels = new List<int>();
			Action<Level> pending = null;
			bar.XPWidget.OnLevelUp += (level, handled) => { levels.Add(level); pending = handled; };
			bar.XPWidget.SetNewValue(new Level(4, 700));
			if (skip) {
				// In the second pass EndAnimation jumps to the end at once, yet the level-ups must
				// still come one by one.
				bar.XPWidget.EndAnimation(new Level(1, 95), new Level(4, 700));
			}
			for (int i = 0; i < 200; i++) {
				Host.Step();
				// While a level-up is not handled, five more frames raise no further level-up;
				// calling handled lets the next one come.
				if (pending != null) {
					Action<Level> handled = pending;
					pending = null;
					int raised = levels.Count;
					Host.RunFrames(5);
					Assert.Equal(raised, levels.Count);
					handled(null);
				}
			}
			Assert.Equal(new[] { 2, 3, 4 }, levels);
			Assert.False(bar.XPWidget.IsAnimating);
			Assert.True(Shows("text \"Level 4 - 700 XP\""));
			// The bar is removed before the next pass, so the Level 4 text found then comes from
			// the new bar.
			bar.Destroy();
			Host.Step();
		}
	}

	[Fact]
	public void NextRunWaitsItsHoursAndNeedsATrustedClock() {
		TestHost.Boot();
		FrenzyModeManager gate = AutoSingleton<FrenzyModeManager>.Instance;
		Assert.Equal(string.Empty, gate.GetTimerString());
		Assert.Equal("1", gate.GetBadgeCaption());
		Assert.True(gate.HandleAccess());
		Host.RunFrames(2);
		gate = AutoSingleton<FrenzyModeManager>.Instance;
		// After the run is used, the next one is an hour away; the text is 1:00:00 or 59:59,
		// depending on whether a second has passed.
		Assert.Contains(gate.GetTimerString(), new[] { "1:00:00", "59:59" });
		Assert.Equal("0", gate.GetBadgeCaption());
		Assert.False(gate.HandleAccess());
		Host.RunFrames(2);
		Assert.True(Shows("text \"No run available\""));
		Assert.True(Host.ListScreen().Contains("Next run in 59:59") || Host.ListScreen().Contains("Next run in 1:00:00"));

		// FrenzyNextRun holds UTC ticks, and moving it one second into the past makes a run
		// available again.
		Preference.SetString("FrenzyNextRun", DateTime.UtcNow.AddSeconds(-1).Ticks.ToString());
		Assert.Equal(string.Empty, gate.GetTimerString());
		Assert.True(gate.HandleAccess());

		// With timer validation on and the clock not validated, access is refused and
		// FrenzyNextRun stays at 0.
		TestHost.Boot("TIMER_VALIDATION_ENABLED", "1");
		Assert.False(AutoSingleton<TimerManager>.Instance.IsValidated);
		Assert.False(AutoSingleton<FrenzyModeManager>.Instance.HandleAccess());
		Assert.Equal("0", Preference.GetString("FrenzyNextRun", "0"));
	}

	[Fact]
	public void SlamTutorialCountsSlamStartsAndRunsItsContinuationOnceAtTheTarget() {
		TestHost.Boot("TUTORIAL_SLAM_TARGET", "2");
		int continued = 0;
		// Loads the tutorial directly with a target of 2 and a counting continuation, without its
		// popup.
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(BikesFactory.Create("free"), GameMode.slammingTutorial, () => continued++), false);
		Host.RunFrames(3);
		// A slam counts when it starts, so a start and a stop give one slam, and the continuation
		// has not run yet.
		GameEvents.OnSlammingStateChanged(true);
		GameEvents.OnSlammingStateChanged(false);
		Host.RunFrames(2);
		Assert.Equal(1, AutoSingleton<SlamTutorialGameManager>.Instance.SlamCount);
		Assert.True(Shows("text \"Slams: 1/2\""));
		Assert.Equal(0, continued);
		// The second start reaches the target; the later stop and third start leave the
		// continuation at one call.
		GameEvents.OnSlammingStateChanged(true);
		Host.RunFrames(3);
		GameEvents.OnSlammingStateChanged(false);
		GameEvents.OnSlammingStateChanged(true);
		Host.RunFrames(3);
		Assert.Equal(1, continued);
	}
}
