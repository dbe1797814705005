/*
 * Plays multiplayer matches against GameServer, whose matchups, turns and replays the tests seed
 * and read back directly. Each test boots with TestHost.Boot, some passing setting name and value
 * pairs, and seeds opponent turns before opening the menus. MainMenu raises XP and loads the main
 * menu through the loading manager, GhostRun builds replay JSON for an opponent's turn, and Side
 * and PlayerRid find the player's side in the first matchup. The assertions then compare the
 * server's state with the screen listing and the loot counts.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Running in the Engine collection keeps these tests from running in parallel with the other
/// engine-backed class.
/// </summary>
[Collection("Engine")]
public class MultiplayerTests {

	private static MetroMenuStack Stack {
		get { return AutoSingleton<MetroMenuStack>.Instance; }
	}

	/// <summary>Back to the main menu, as the loader opens it, with the player's XP raised first.</summary>
	private static void MainMenu(int xp = 0) {
		// XP is registered before the load, so the main menu is built with the new level; the
		// unlock test relies on this.
		AutoSingleton<LevelsManager>.Instance.RegisterXP(xp);
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigMenu(LoadConfigMenu.NextMenuPage.main));
		Host.Run(1.5f);
	}

	private static bool Shows(string what) {
		return Host.ListScreen().Contains(what + " at (");
	}

	/// <summary>A ghost's run: the bike and the rider's butt going straight from 0 to metres in seconds.</summary>
	private static string GhostRun(float metres, float seconds) {
		Replay replay = new Replay();
		Transform t = new GameObject("Bike").transform;
		// Runs i from 0 through seconds × rate inclusive: for 2 s at rate 15 that is 31 samples
		// with x = 0, 1, …, 30 for 30 metres, the last one exactly at metres. Both paths take
		// frames from the same transform, so the butt follows the bike.
		for (int i = 0; i <= seconds * replay.Rate(); i++) {
			t.position = new Vector3(metres * i / (seconds * replay.Rate()), 0f, 0f);
			replay.AddSample("Bike", new ReplayFrame(t));
			replay.AddSample("Bike/Rider/Pivot/Butt", new ReplayFrame(t));
		}
		// The transform only serves to build frames and is destroyed so it doesn't stay in the
		// scene.
		UnityEngine.Object.Destroy(t.gameObject);
		return replay.ToJsonData();
	}

	private static GameServer.Side Side(string rid) {
		// Looks only at the first matchup; First throws if no side has this rid.
		return GameServer.Matchups[0].Sides.First(s => s.Rid == rid);
	}

	private static string PlayerRid {
		get { return AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid; }
	}

	/// <summary>From the main menu, opens the lobby's first match and rides it until the end screen.</summary>
	private static void PlayTurnFromLobby() {
		TestHost.TapOn("text \"Multiplayer\"");
		TestHost.TapOn("text \"OK\"");
		TestHost.TapOn("text \"Play your turn\"");
		Host.RunFrames(3);
		TestHost.RunUntil(() => Stack.Peek() is MetroMenuMultiplayerModeEndRun, 60f);
		Host.Run(2f);
	}

	// ---- jobs ----

	[Fact]
	public void MainMenuLeadsToOptionsSinglePlayerTimedRunSignInsAndAsksBeforeQuitting() {
		TestHost.Boot();
		Host.Run(1.5f);
		Assert.IsType<MetroMenuMain>(Stack.Peek());
		TestHost.TapOn("sprite MenuSprite/buttonOptions");
		Assert.IsType<MetroMenuOptions>(Stack.Peek());
		TestHost.Press(KeyCode.Escape);
		// After Login, neither the Google Play button nor the Login button is drawn.
		TestHost.TapOn("text \"Google Play\"");
		TestHost.TapOn("text \"Login\"");
		Host.Run(0.5f);
		Assert.False(Shows("text \"Google Play\"") || Shows("text \"Login\""));
		TestHost.TapOn("text \"Single\\nplayer\"");
		Host.RunFrames(3);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
		// Opening single player for the first time marks the firstGame tutorial as shown.
		Assert.Equal("shown", Preference.GetString("tutorial_firstGame", ""));
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<MetroMenuMain>(Stack.Peek());

		// Escape on the main menu asks before quitting: No keeps the menu, Yes sets
		// Host.QuitRequested.
		TestHost.Press(KeyCode.Escape);
		TestHost.TapOn("text \"No\"");
		Assert.IsType<MetroMenuMain>(Stack.Peek());
		TestHost.Press(KeyCode.Escape);
		TestHost.TapOn("text \"Yes\"");
		Assert.True(Host.QuitRequested);

		// Boots again because the previous run ended in a quit request.
		TestHost.Boot();
		Host.Run(1.5f);
		TestHost.TapOn("text \"Frenzy\"");
		Host.RunFrames(3);
		Assert.IsType<FrenzyGameHud>(Stack.Peek());
	}

	[Fact]
	public void TurnAgainstAGhostIsRecordedRetriedAndSentThenTheMatchOverOffersARematch() {
		// Boot settings are name then value; MULTIPLAYER_UNLOCK_LEVEL 1 opens multiplayer without
		// raising XP.
		TestHost.Boot("MULTIPLAYER_TIMER", "3", "MULTIPLAYER_UNLOCK_LEVEL", "1");
		// Ann's turn scores 2000 and carries a ghost riding 30 m in 2 s.
		int id = GameServer.PlayOpponentTurn("Ann", 2000, GhostRun(30f, 2f));
		// The 100 stars pay for the retry below.
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create("star"), 100));
		MainMenu();
		TestHost.TapOn("text \"Multiplayer\"");
		TestHost.TapOn("text \"OK\"");
		TestHost.TapOn("text \"Play your turn\"");
		Host.Run(1f);
		Assert.IsType<MultiplayerGameHud>(Stack.Peek());
		Assert.True(Shows("text \"Ann: 2000 m\"") && Shows("text \"Ann\"") && Shows("sprite GameSprite/ghostArrow"));
		ReplayPuppet ghost = UnityEngine.Object.FindObjectOfType<ReplayPuppet>();
		// The ghost finishes within 4 s and stops near its last sample at 30 m.
		TestHost.RunUntil(() => ghost.IsOver, 4f);
		Assert.InRange(ghost.transform.position.x, 29f, 31f);

		TestHost.RunUntil(() => Shows("text \"Retry\""), 30f);
		TestHost.TapOn("text \"Retry\"");
		Host.RunFrames(3);
		// The first retry costs 10 stars, so 100 becomes 90, and the loaded match counts one
		// retry.
		Assert.Equal(90, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("star")).Amount);
		Assert.Equal(1, AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.RetryCount);
		TestHost.RunUntil(() => Stack.Peek() is MetroMenuMultiplayerModeEndRun, 60f);
		Host.Run(2f);
		GameServer.Turn turn = Side(PlayerRid).Turn;
		// The turn is stored with its score, crash distance and retry count, but stays unfinalized
		// until Send.
		Assert.True(turn.Score > 0 && turn.CrashDistance > 0 && turn.RetryCount == 1 && !turn.Finalized);
		Assert.True(Shows("text \"" + turn.Score + " m\"") && Shows("text \"2000 m\"") && Shows("text \"Send\"") && Shows("text \"20\""));
		// The uploaded replay holds more than 60 frames, i.e. over four seconds at rate 15.
		Assert.True(Replay.FromJsonData(GameServer.GetReplay(turn.ReplayUrl)).GetLength() > 4 * 15);

		// Send finalizes the turn; Ann's 2000 beats the player's score, so Ann gets the win.
		TestHost.TapOn("text \"Send\"");
		Host.Run(4f);
		Assert.True(Side(PlayerRid).Turn.Finalized);
		Assert.Equal(1, Side("Ann").Wins);
		Assert.True(Shows("sprite MenuSprite/trophy") && Shows("text \"1\"") && Shows("text \"Play your turn\""));
		// Playing again after the match is over goes through bike selection into a rematch that
		// keeps the same match id.
		TestHost.TapOn("text \"Play your turn\"");
		Host.RunFrames(3);
		Assert.IsType<MetroMenuSelectBike>(Stack.Peek());
		TestHost.TapOn("text \"Free Rider\"");
		Host.Run(1f);
		Assert.IsType<MultiplayerGameHud>(Stack.Peek());
		Assert.Equal("multiplayerRematch", GameServer.Matchups[0].GameMode);
		Assert.Equal(id, AutoSingleton<BackendMatchupManager>.Instance.CurrentMatchLoaded.Id);
	}

	[Fact]
	public void WinningRunIsSentAtOncePaysTheWinRewardsAndPauseShowsTalliesRetryAndResume() {
		TestHost.Boot("MULTIPLAYER_TIMER", "3", "MULTIPLAYER_UNLOCK_LEVEL", "1");
		// Ann scores 5 with no replay, so the player's run beats her.
		GameServer.PlayOpponentTurn("Ann", 5, null);
		MainMenu();
		TestHost.TapOn("text \"Multiplayer\"");
		TestHost.TapOn("text \"OK\"");
		TestHost.TapOn("text \"Play your turn\"");
		Host.Run(1f);
		// Escape during the run opens the multiplayer pause page, and game time stays frozen until
		// Continue.
		TestHost.Press(KeyCode.Escape);
		Assert.IsType<MetroMenuMultiplayerPause>(Stack.Peek());
		float paused = Time.time;
		Host.Run(1f);
		Assert.Equal(paused, Time.time);
		Assert.True(Shows("text \"You\"") && Shows("text \"Ann\"") && Shows("text \"Retry\"") && Shows("text \"10\"") && Shows("sprite GameSprite/VS"));
		TestHost.TapOn("text \"Continue\"");
		Host.Run(1f);
		Assert.True(Time.time > paused);

		TestHost.RunUntil(() => Stack.Peek() is MetroMenuMultiplayerModeEndRun, 60f);
		Host.Run(4f);
		// A winning run is finalized without any Send, and the win pays 250 bucks.
		Assert.True(Side(PlayerRid).Turn.Finalized);
		Assert.Equal(1, Side(PlayerRid).Wins);
		Assert.Equal(250, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("buck")).Amount);
		Assert.True(Shows("sprite MenuSprite/trophy") && !Shows("text \"Send\""));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ResultsPlayTheReplaysThenTheEndScreenAndGoStraightToItOnceSeen(bool opponentReplay) {
		// Here the player moves first: a random matchup is created and the player's 40 m turn is
		// set and finalized before Ann signs in.
		TestHost.Boot("MULTIPLAYER_UNLOCK_LEVEL", "1");
		Host.Run(0.5f);
		Assert.True(AutoSingleton<BackendManager>.Instance.ArePlayerCredentialsValid());
		Credentials c = AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials();
		int id = GameServer.RandomMatchup(c.Rid, c.Pwd).hashtableFromJson().ExtractInt("Id", 0);
		GameServer.SetTurn(c.Rid, c.Pwd, id, 40, 10, 2, 0, 40, GhostRun(40f, 2f), new Hashtable());
		GameServer.FinalizeTurn(c.Rid, c.Pwd, id);
		GameServer.SignIn("Ann", "Ann", "Ann");
		GameServer.GetMatchups("Ann", "Ann");
		// The server refuses a sign-in with the wrong password.
		Assert.False(GameServer.SignIn(c.Rid, "wrong", "x"));
		// Ann's 30 m turn with or without a replay decides whether one or two puppets play on the
		// results screen.
		GameServer.PlayOpponentTurn("Ann", 30, opponentReplay ? GhostRun(30f, 2f) : null);
		MainMenu();
		TestHost.TapOn("text \"Multiplayer\"");
		TestHost.TapOn("text \"OK\"");
		TestHost.TapOn("text \"See the result\"");
		Host.Run(1f);
		Assert.IsType<MultiplayerResultsHud>(Stack.Peek());
		Assert.Equal(opponentReplay ? 2 : 1, UnityEngine.Object.FindObjectsOfType(typeof(ReplayPuppet)).Length);
		TestHost.RunUntil(() => Stack.Peek() is MetroMenuMultiplayerModeEndRun, 10f);
		Host.Run(2f);
		Assert.True(Shows("text \"40 m\"") && Shows("text \"30 m\"") && Shows("sprite MenuSprite/trophy") && Shows("text \"Play your turn\""));
		int bucks = AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("buck")).Amount;

		// A second visit shows "Match over", goes straight to the end screen with no replays, and
		// leaves the bucks unchanged, so the rewards aren't paid twice.
		MainMenu();
		TestHost.TapOn("text \"Multiplayer\"");
		TestHost.TapOn("text \"Match over\"");
		Host.Run(1f);
		Assert.IsType<MetroMenuMultiplayerModeEndRun>(Stack.Peek());
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(ReplayPuppet)));
		Host.Run(2f);
		Assert.Equal(bucks, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("buck")).Amount);
	}

	[Fact]
	public void RunIsRecordedAtTheReplayRateAndPlaysBackInterpolatedWithItsEvents() {
		TestHost.Boot();
		// A fixed seed makes the generated world the same on every run.
		SeedUtil.SetSeed(7);
		AutoSingleton<WorldManager>.Instance.Create(GameMode.multiplayerRandom, false, false, false);
		Bike bike = AutoSingleton<BikesManager>.Instance.GetUnlockedBikes()[0];
		GameObject instance = bike.GameInstance;
		// Named "Bike" so the recorded sample paths start with "Bike", the same path the puppet
		// and GhostRun use.
		instance.name = "Bike";
		BikeController controller = instance.GetComponentInChildren<BikeController>();
		controller.Setup(bike);
		ReplayRecorder recorder = controller.gameObject.AddComponent<ReplayRecorder>();
		recorder.StartRecording();
		Host.Run(2f);
		// The slam starts after 2 s, so its event is expected at frame 2 × rate, ±1.
		GameEvents.OnSlammingStateChanged(true);
		Host.Run(1f);
		recorder.StopRecording();
		Replay replay = Replay.FromJsonData(recorder.GetReplay().ToJsonData());
		// Three seconds of recording give 3 × rate frames, ±1 for frame timing.
		Assert.InRange(replay.GetLength(), 3 * replay.Rate() - 1, 3 * replay.Rate() + 1);
		ReplayEvent slam = replay.GetEvents().First(e => e.EventType() == ReplayEvent.Type.slamStart);
		Assert.InRange(slam.Frame(), 2 * replay.Rate() - 1, 2 * replay.Rate() + 1);
		Assert.Contains("Bike/Rider/Pivot/Butt", replay.GetSamples().Keys);

		// The depth argument 10 becomes the puppet's z.
		ReplayPuppet puppet = ReplayPuppet.Create(bike, replay, 10f, "Ann", AutoSingleton<SkinsManager>.Instance.GetCurrentSkins(), true);
		puppet.Play();
		Host.RunFrames(1);
		Vector2 a = replay.GetSamples()["Bike"][1].Position(), b = replay.GetSamples()["Bike"][2].Position();
		// One frame plus 1/15 s into playback, x must lie between samples 1 and 2 (0.01
		// tolerance), which shows positions are interpolated.
		Host.Run(1f / 15f);
		Assert.InRange(puppet.transform.position.x, Mathf.Min(a.x, b.x) - 0.01f, Mathf.Max(a.x, b.x) + 0.01f);
		Assert.Equal(10f, puppet.transform.position.z);
		// The slam lines start only when playback reaches the recorded slam event.
		ParticleSystem slamLines = puppet.GetTarget().GetComponentInChildren<ParticleSystem>();
		Assert.False(slamLines.isPlaying);
		TestHost.RunUntil(() => puppet.IsOver, 4f);
		Assert.True(slamLines.isPlaying);
	}

	// ---- rules ----

	[Fact]
	public void ReplayJsonRoundTripKeepsFramesAndEventsAndDropsShortOrTrailingBytes() {
		TestHost.Boot();
		Replay replay = new Replay();
		Transform t = new GameObject("A").transform;
		// An event added before any sample lands on frame 0; the crash added after three samples
		// lands on frame 2.
		replay.AddEvent(ReplayEvent.Type.slamStart);
		for (int i = 0; i < 3; i++) {
			t.position = new Vector3(i * 1.5f, -i, 5f);
			t.rotation = Quaternion.Euler(0f, 0f, 30f * i);
			replay.AddSample("A", new ReplayFrame(t));
		}
		replay.AddEvent(ReplayEvent.Type.crash);
		Replay back = Replay.FromJsonData(replay.ToJsonData());
		Assert.Equal(3, back.GetLength());
		// Sample 2 was taken at (2 × 1.5, -2) with rotation 2 × 30°, so it reads back as (3, -2)
		// and 60°; z is not kept.
		Assert.Equal(new Vector2(3f, -2f), back.GetSamples()["A"][2].Position());
		Assert.Equal(60f, back.GetSamples()["A"][2].Rotation().eulerAngles.z, 3);
		Assert.Equal(new[] { 0, 2 }, back.GetEvents().Select(e => e.Frame()));
		Assert.Equal(ReplayEvent.Type.crash, back.GetEvents()[1].EventType());
		Assert.Equal(15, back.Rate());

		string bytes = Convert.ToBase64String(new byte[30]);
		// A payload built by hand with no rate: the test expects 2 frames from 30 bytes and one
		// event from 12, partial records dropped, and the rate to read as 60.
		Replay shortData = Replay.FromJsonData("{\"Samples\":{\"A\":\"" + bytes + "\"},\"Events\":\"" + Convert.ToBase64String(new byte[12]) + "\"}");
		Assert.Equal(2, shortData.GetLength());
		Assert.Single(shortData.GetEvents());
		Assert.Equal(60, shortData.Rate());
		// Empty input or input that isn't JSON gives null rather than an empty replay.
		Assert.Null(Replay.FromJsonData(""));
		Assert.Null(Replay.FromJsonData("not json"));
	}

	[Fact]
	public void SecondTurnDecidesTheRoundAWinALossOrADrawCountingNeither() {
		TestHost.Boot();
		// Ann moves first, then Bob: 50 vs 40 is Ann's win, 40 vs 50 Bob's, and 50 vs 50 a draw
		// that counts for neither.
		foreach (int[] scores in new[] { new[] { 50, 40 }, new[] { 40, 50 }, new[] { 50, 50 } }) {
			// Cleared on each pass so the new matchup is the only one Bob fetches.
			GameServer.Matchups.Clear();
			int id = GameServer.PlayOpponentTurn("Ann", scores[0], null);
			GameServer.SignIn("Bob", "pwd", "Bob");
			MultiplayerMatch bob = new MultiplayerMatch((Hashtable)GameServer.GetMatchups("Bob", "pwd").hashtableFromJson().ExtractArrayList("Matchups")[0]);
			Assert.True(bob.IsPlayableForPlayer() && bob.GetOpponentScore() == scores[0] && bob.OpponentInfo._displayName == "Ann");
			GameServer.SetTurn("Bob", "pwd", id, scores[1], 0, 0, 0, 0, null, new Hashtable());
			// Finalizing the second turn ends the matchup, and Bob's match reads the result from
			// the server's reply.
			bob.Read(GameServer.FinalizeTurn("Bob", "pwd", id).hashtableFromJson());
			Assert.Equal(MatchupState.OVER, bob.Matchup.State);
			Assert.Equal(scores[1] > scores[0] ? 1 : 0, bob.Matchup.Player.TotalWins);
			Assert.Equal(scores[1] < scores[0] ? 1 : 0, bob.Matchup.Opponent.TotalWins);
			// Bob's wins must equal Ann's losses, both 0 on a draw.
			Assert.Equal(bob.Matchup.Player.TotalWins, bob.Matchup.Opponent.TotalLosses);
			MultiplayerMatch ann = new MultiplayerMatch(GameServer.GetMatchup("Ann", "Ann", id).hashtableFromJson());
			// After the round is decided, Ann must see the results screen and can no longer play.
			Assert.True(ann.PlayerNeedsToSeeResultsScreen() && !ann.IsPlayableForPlayer());
		}
	}

	[Fact]
	public void RetryPriceGrowsByTheRetryPowerFromTheBasePrice() {
		// MULTIPLAYER_RETRY_POW 3 makes each retry cost three times the one before.
		TestHost.Boot("MULTIPLAYER_RETRY_POW", "3");
		GameServer.PlayOpponentTurn("Ann", 50, null);
		GameServer.SignIn("Bob", "pwd", "Bob");
		MultiplayerMatch match = new MultiplayerMatch((Hashtable)GameServer.GetMatchups("Bob", "pwd").hashtableFromJson().ExtractArrayList("Matchups")[0]);
		Assert.Equal("star", match.GetRetryPrice().LootItem.ID);
		// The price is 10 stars × 3^RetryCount: 10, 30, then 90.
		Assert.Equal(new[] { 10, 30, 90 }, new[] { 0, 1, 2 }.Select(n => { match.RetryCount = n; return match.GetRetryPrice().Amount; }));
		match.RetryCount = 0;
		// RetryCount is set back to 0 first, so the 90 must come from the retry count of 2 in the
		// turn that Read takes from the server.
		match.Read(GameServer.SetTurn("Bob", "pwd", match.Id, 10, 0, 0, 2, 0, null, new Hashtable()).hashtableFromJson());
		Assert.Equal(90, match.GetRetryPrice().Amount);
	}

	[Fact]
	public void MultiplayerUnlocksAtItsLevelAndItsBadgeCountsTheMatchesWaitingForThePlayer() {
		TestHost.Boot();
		GameServer.PlayOpponentTurn("Ann", 50, null);
		GameServer.PlayOpponentTurn("Bob", 60, null);
		Host.Run(0.5f);
		MainMenu(100);
		TestHost.TapOn("text \"Multiplayer\"");
		// At 100 XP multiplayer is still locked; at 200 it opens.
		Assert.True(Shows("text \"Multiplayer locked\""));
		MainMenu(200);
		// The badge shows 2, one for each of Ann's and Bob's matches waiting on the player.
		Assert.True(Shows("text \"2\""));
		TestHost.TapOn("text \"Multiplayer\"");
		// A popup comes before the lobby; OK opens it, and both opponents are listed.
		Assert.IsType<MetroPopupPage>(Stack.Peek());
		TestHost.TapOn("text \"OK\"");
		Assert.IsType<MetroMenuLobby>(Stack.Peek());
		Assert.True(Shows("text \"Ann\"") && Shows("text \"Bob\""));
	}
}
