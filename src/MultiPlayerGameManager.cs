/*
 * Plays one turn of a multiplayer match. Setup takes the match from the load config, spawns the
 * match bike and seeds the world with the match seed, then starts PlayGameCR. PlayGameCR plays the
 * opponent's replay as a puppet and records the player's run. It ends the run on a crash or at the
 * time limit and may wait on a retry button. It then submits the turn through
 * BackendMatchupManager and waits for _turnSet before showing the end-run menu. The backend result
 * handlers set _turnSet and pop the loading overlay, while ForceTurn, called on app pause, submits
 * only while it is still unset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiPlayerGameManager : AutoSingleton<MultiPlayerGameManager>
{
	#region Members
	MultiplayerMatch _match;
	float _startTime;
	/// <summary>
	/// Rounded max distance captured on the frame the bike crashes, before the rider slides on; 0
	/// until then.
	/// </summary>
	int _bikeDistance;

	/// <summary>
	/// Set only by OnSetTurnSuccess or OnSetTurnFail; PlayGameCR waits on it after submitting the
	/// turn.
	/// </summary>
	bool _turnSet;
	MultiplayerGameHud _hud;


	#endregion

	#region Properties
	Bike Bike { get; set; }
	BikeController BikeController { get; set; }
	#endregion

	#region Public

	public void Setup(LoadConfigGame configGame)
	{
		PrefabSingleton<CameraGame>.Instance.Create();
		PrefabSingleton<CameraBackground>.Instance.Create();
		PrefabSingleton<GameSpecialFXManager>.Instance.Create();

		// The cast throws if configGame.Match holds another type.
		_match = (MultiplayerMatch)configGame.Match;
		_turnSet = false;

		// SpawnBike reads _match, so it must run after the assignment above.
		BikeController = SpawnBike();

		SeedUtil.SetSeed(_match.Seed);
		AutoSingleton<WorldManager>.Instance.Create(_match.GameMode, true, true, true);

		// The opponent's score is handed to the ground manager as the opponent's distance.
		AutoSingleton<GroundManager>.Instance.OpponentDistance = _match.Matchup.Opponent.Turn.Score;

		PrefabSingleton<MusicManager>.Instance.PlayMultiGameMusic();

		// Record Instances
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(Bike);
		AutoSingleton<AchievementsManager>.Instance.OnGameStarted();

		_hud = MetroMenuPage.Create<MultiplayerGameHud>();
		_hud.Setup(BikeController, _match);
		AutoSingleton<MetroMenuStack>.Instance.Push(_hud);
		
		StartCoroutine(PlayGameCR());
	}

	#endregion

	#region Private
	
	BikeController SpawnBike()
	{
		// With no match, a random unlocked bike is used instead.
		if (_match != null)
		{
			Bike = _match.Bike;
		}
		else
		{
			Debug.Log("NO GAME CONFIG, USING RANDOM BIKE");
			Bike = AutoSingleton<BikesManager>.Instance.GetRandomUnlockedBike();
		}

		var bikeObject = Bike.GameInstance;
		bikeObject.name = "Bike";

		var bikeController = bikeObject.GetComponent<BikeController>() ?? bikeObject.GetComponentInChildren<BikeController>();
		bikeController.Setup(Bike);

		return bikeController;
	}

	public float GetGameTimer()
	{
		return Time.time - _startTime;
	}
	#endregion

	#region Enumerator
	IEnumerator PlayGameCR()
	{
		yield return new WaitForFixedUpdate();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		_startTime = Time.time;
		Replay opponentReplay = _match.GetOpponentReplay();

		// The opponent puppet is only created for a non-empty replay whose version equals the
		// configured REPLAY_VERSION (default 1); otherwise the run has no puppet.
		if(opponentReplay != null && opponentReplay.GetLength() > 0 && opponentReplay.Version() == Database.KeyValuesDB.Get(MULTIPLAYER.REPLAY_VERSION, 1))
		{
			ReplayPuppet.Create(Bike, opponentReplay, 10.0f, _match.OpponentInfo._displayName, _match.GetOpponentSkinsID(), true, _match.Matchup.Opponent.Turn.Score).Play();
		}

		GameEvents.OnGameRecordStart();

		// The recorder is attached to the bike; its replay is sent with the turn.
		ReplayRecorder recorder = BikeController.gameObject.AddComponent<ReplayRecorder>();
		recorder.StartRecording();
		
		GameStatsManager statsManager = AutoSingleton<GameStatsManager>.Instance;
		PrefabSingleton<CameraGame>.Instance.SetTarget(BikeController.transform);

		// game
		float multiplayerTime = Database.KeyValuesDB.Get(MULTIPLAYER.TIMER, 45.0f);
		float timer = 0.0f;
		while (!BikeController.IsCrashed())
		{
			timer = GetGameTimer();
			// Reaching MULTIPLAYER.TIMER (45 s by default) forces a crash, which ends the loop.
			if(timer >= multiplayerTime)
			{
				BikeController.Crash();
			}
			yield return null;
		}
		// Read right after the crash, so this is the bike's distance without the rider's later
		// travel.
		_bikeDistance = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.maxDistance));
		// wait stop
		while (!BikeController.RiderController.HasStoppedMoving())
		{
			yield return null;
		}
		
		// Record bike distance
		int score = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.maxDistance));

		// calculate ragdoll distance
		float ragdollDistance = score - _bikeDistance;
		
		// Example: a crash at 180 m with the rider stopping at 195 m gives a ragdollDistance of
		// 15.
		statsManager.CurrentRun.RecordAfterCrashMaxDistance(Bike, ragdollDistance);
		AutoSingleton<AchievementsManager>.Instance.CheckCrashDistanceAchievements(ragdollDistance);

		// Achievement update
		AutoSingleton<AchievementsManager>.Instance.CheckScoreAchievement(score);

		// Flight Achievement
		statsManager.CurrentRun.RecordLongestRaceInTime(Bike, timer);
		
		// calculate stats
		int starsPickedUp = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.starsPickedUp);
		int previousBest = statsManager.Overall.GetMax(GameStats.BikeStats.Type.maxDistance);

		// Wait for retry or continue
		if (_match.GetOpponentScore() == 0 || score <= _match.GetOpponentScore()) 
		{
			// Offered when the opponent has no score yet (0) or the player did not beat it; 150
			// against 150 still offers a retry. The loop waits until the button is hidden and the
			// game is not paused.
			_hud.ShowRetryButton();
			while (_hud.IsButtonRetryShown() || AutoSingleton<PauseManager>.Instance.IsPaused()) 
			{
				yield return null;
			}
		}
		if (AutoSingleton<MetroMenuStack>.Instance.Peek() != null && AutoSingleton<MetroMenuStack>.Instance.Peek() is GameHud)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop();
		}
		yield return new WaitForSeconds(1.0f);
		
		// Recording stops only after the one-second wait, so the replay includes that second.
		recorder.StopRecording();


		// GameStats Update
		statsManager.EndGame(Bike);
		
		yield return null;
		
		// Achievement Update
		int stunts = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.numberOfStunts);
		AutoSingleton<AchievementsManager>.Instance.CheckStuntsCount(stunts);

		KeyValuesDatabase kvdb = Database.KeyValuesDB;
		// Example: 4 stunts and 200 m with the default rates give 4 + 20 = 24 XP.
		int xpGained = Mathf.RoundToInt(stunts * kvdb.Get(XP.STUNT, 1.0f) + score * kvdb.Get(XP.ONEMETER, 0.1f));

		// SetTurn and show loading overlay
		BackendEvents.TurnSetSuccessEvent += OnSetTurnSuccess;
		// Both handlers are subscribed before SetTurn is called; OnDestroy removes them.
		BackendEvents.TurnSetFailedEvent += OnSetTurnFail;

		// Sends the larger of the two retry counts, the crash-time bike distance and the recorded
		// replay.
		AutoSingleton<BackendMatchupManager>.Instance.SetTurn(score,
		                                                      xpGained,
		                                                      starsPickedUp,
															  Mathf.Max(_match.RetryCount, _match.GetPlayerRetryCount()),
		                                                      _bikeDistance,
		                                                      recorder.GetReplay());
		// Either result handler pops this overlay.
		AutoSingleton<MetroMenuStack>.Instance.Push(MetroMenuPage.Create<MetroMenuLoadingOverlay>().Setup());

		// There is no timeout; only the two handlers set _turnSet.
		while(!_turnSet)
		{
			yield return null;
		}

		// Display Endgame Results
		LootManager lootManager = AutoSingleton<LootManager>.Instance;
		int previousBucks = lootManager.Get(LootItemFactory.Create(LootItemType.buck)).Amount;
		int previousStars = lootManager.Get(LootItemFactory.Create(LootItemType.star)).Amount;
		int starsPickedUpSingleJump = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.starsPickedUpSingleJump);

		int totalStars = statsManager.Overall.GetValue(Bike, GameStats.BikeStats.Type.totalStars);
		
		// Bucks are 0 here, and the rounded ragdoll distance fills the fifth slot.
		GameEvents.OnGameEnded(score, starsPickedUp, 0, starsPickedUpSingleJump, Mathf.RoundToInt(ragdollDistance), AutoSingleton<LevelsManager>.Instance.Current.Value, totalStars, Bike.BikeConfig.BikeID);
		GameEvents.OnGameRecordEnd(Bike, score);
		
		MetroMenuEndRun endRun = MetroMenuPage.Create<MetroMenuMultiplayerModeEndRun>();
		endRun.Setup(Bike, score, _bikeDistance, previousBest, AutoSingleton<LevelsManager>.Instance.Current, xpGained,
		             previousBucks, previousStars, starsPickedUp, MissionManager.GetStampCount(), null);
		
		AutoSingleton<MetroMenuStack>.Instance.Push(endRun, MetroAnimation.slideDown);
		Preference.Save(false);
	}

	/// <summary>
	/// Unsubscribes the static backend events before the base teardown.
	/// </summary>
	protected override void OnDestroy()
	{
		BackendEvents.TurnSetSuccessEvent -= OnSetTurnSuccess;
		BackendEvents.TurnSetFailedEvent -= OnSetTurnFail;
		base.OnDestroy();
	}

	/// <summary>
	/// Unity calls this with true when the app is paused; the turn is then submitted if it has not
	/// been set yet.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(pause)
		{
			ForceTurn();
		}
	}

	/// <summary>
	/// Submits the current stats without a replay. If the bike has not crashed, _bikeDistance is 0
	/// and the score is sent instead: still riding at 120 m sends 120.
	/// </summary>
	void ForceTurn()
	{
		if(!_turnSet)
		{
			// Current run stats
			GameStatsManager statsManager = AutoSingleton<GameStatsManager>.Instance;
			int score = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.maxDistance));

			// calculate stats
			int starsPickedUp = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.starsPickedUp);
			
			int stunts = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.numberOfStunts);
			
			KeyValuesDatabase kvdb = Database.KeyValuesDB;
			int xpGained = Mathf.RoundToInt(stunts * kvdb.Get(XP.STUNT, 1.0f) + score * kvdb.Get(XP.ONEMETER, 0.1f));

			// SetTurn
			if(_match != null)
			AutoSingleton<BackendMatchupManager>.Instance.SetTurn(score,
			                                                      xpGained,
			                                                      starsPickedUp,
			                                                      Mathf.Max(_match.RetryCount, _match.GetPlayerRetryCount()),
																  _bikeDistance <= 0 ? score : _bikeDistance,
			                                                      null);
		}
	}

	/// <summary>
	/// Pops the top page and sets the flag that releases PlayGameCR; the check keeps a repeated
	/// event from popping a second page.
	/// </summary>
	void OnSetTurnSuccess()
	{
		if(!_turnSet)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop();
			_turnSet = true;
		}
	}

	/// <summary>
	/// Behaves like the success handler, so PlayGameCR goes on to the end-run menu either way.
	/// </summary>
	void OnSetTurnFail()
	{
		if(!_turnSet)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop();
			_turnSet = true;
		}
	}
	#endregion
}
