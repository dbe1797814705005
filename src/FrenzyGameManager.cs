/*
 * Runs one timed frenzy run from setup to the end-run menu. Setup builds the cameras, effects and
 * world, then spawns a random unlocked bike fitted with a jet pack. It then pushes the HUD and
 * starts PlayGameCR. PlayGameCR times the run and forces a crash at the configured limit, then
 * waits for the rider to stop. After that it closes the stats, adds the run's stars and bucks to
 * the loot and pushes the end-run menu. UpdatePickups runs alongside it until PlayGameCR sets
 * _runHasEnded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FrenzyGameManager : AutoSingleton<FrenzyGameManager>
{
	#region Members
	/// <summary>
	/// Time.time when play begins; PlayGameCR sets it after the first fixed update, so GetGameTimer
	/// is only meaningful from then on.
	/// </summary>
	float _startTime;
	int _bikeDistance;
	FrenzyGameHud _hud;
	/// <summary>
	/// Shared by both coroutines: set false before UpdatePickups starts and true once the rider has
	/// stopped.
	/// </summary>
	bool _runHasEnded;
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

		// SpawnBike also sets the Bike property, which OnGameStarted and PlayGameCR read, so it
		// has to run before them.
		BikeController = SpawnBike();

		// The seed is reset here before the world is generated, whereas the multiplayer managers
		// set it from the match.
		SeedUtil.ResetSeed();
		AutoSingleton<WorldManager>.Instance.Create(GameMode.frenzy, true, true, true);

		PrefabSingleton<MusicManager>.Instance.PlaySoloGameMusic();
		
		// Record Instances
		AutoSingleton<GameStatsManager>.Instance.OnGameStarted(Bike);
		
		// PlayGameCR later pops this page only if it is still on top and is a GameHud.
		_hud = MetroMenuPage.Create<FrenzyGameHud>();
		_hud.Setup(BikeController);
		AutoSingleton<MetroMenuStack>.Instance.Push(_hud);
		
		StartCoroutine(PlayGameCR());
	}

	#endregion

	#region Private
	
	BikeController SpawnBike()
	{
		Bike = AutoSingleton<BikesManager>.Instance.GetRandomUnlockedBike();

		var bikeObject = Bike.GameInstance;
		bikeObject.name = "Bike";

		// Looks for the controller on the bike's root object first, then on its children.
		var bikeController = bikeObject.GetComponent<BikeController>() ?? bikeObject.GetComponentInChildren<BikeController>();
		bikeController.Setup(Bike);

		bikeController.RiderController.AddGadget(GadgetID.jetPack);

		return bikeController;
	}

	public float GetGameTimer()
	{
		// Example: with _startTime 3.0 and Time.time 10.5, the result is 7.5 seconds.
		return Time.time - _startTime;
	}
	#endregion

	#region Enumerator
	/// <summary>
	/// Waits one fixed update so the bike has had a physics step before the timer starts. A
	/// sleepTimeout of NeverSleep keeps the screen awake during the run.
	/// </summary>
	IEnumerator PlayGameCR()
	{
		yield return new WaitForFixedUpdate();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		_startTime = Time.time;
		GameEvents.OnGameRecordStart();
		
		PrefabSingleton<CameraGame>.Instance.SetTarget(BikeController.transform);

		// game
		float frenzyTime = Database.KeyValuesDB.Get(FRENZY.TIMER, 45.0f);
		float timer = 0.0f;

		_runHasEnded = false;

		StartCoroutine(UpdatePickups());

		// Each frame compares elapsed time with frenzyTime (45 s unless the database holds another
		// value); reaching it forces a crash, so the loop ends whether the player crashed or time
		// ran out.
		while (!BikeController.IsCrashed())
		{
			timer = GetGameTimer();
			if(timer >= frenzyTime)
			{
				BikeController.Crash();
			}
			yield return null;
		}
		
		// wait stop
		while (!BikeController.RiderController.HasStoppedMoving())
		{
			yield return null;
		}
		// Once this is set, UpdatePickups stops after its current wait.
		_runHasEnded = true;
		
		GameStatsManager statsManager = AutoSingleton<GameStatsManager>.Instance;

		// calculate stats
		int starsPickedUp = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.starsPickedUp);
		// The overall best bucks total is what the end-run menu receives as the previous best.
		int previousBest = statsManager.Overall.GetMax(GameStats.BikeStats.Type.bucksPickedUp);

		if (AutoSingleton<MetroMenuStack>.Instance.Peek() != null && AutoSingleton<MetroMenuStack>.Instance.Peek() is GameHud)
		{
			AutoSingleton<MetroMenuStack>.Instance.Pop();
		}
		
		yield return new WaitForSeconds(1.0f);
		
		// Example: a maxDistance of 123.6 rounds to 124, which is recorded as the frenzy distance
		// and used for XP.
		int distance = Mathf.RoundToInt(statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.maxDistance));
		statsManager.CurrentRun.RecordMaxFrenzyDistance(Bike, distance);

		// GameStats Update
		statsManager.EndGame(Bike);
		
		// Waits one frame after EndGame before reading the run's values for rewards.
		yield return null;
		
		// Distribute rewards
		int currentRunStars = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.starsPickedUp);
		
		// double stars for starDoubler
		var starMultiplier = AutoSingleton<LootManager>.Instance.KnowsItem(LootItemFactory.Create(LootItemType.starDoubler)) ? 2 : 1;
		// Example: 7 stars add 14 when starDoubler is known and 7 otherwise.
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create(LootItemType.star), currentRunStars * starMultiplier));
		
		int currentRunBucks = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.bucksPickedUp);
		AutoSingleton<LootManager>.Instance.Add(new Inventory(LootItemFactory.Create(LootItemType.buck), currentRunBucks));

		// Achievement Update
		int stunts = statsManager.CurrentRun.GetValue(Bike, GameStats.BikeStats.Type.numberOfStunts);
		AutoSingleton<AchievementsManager>.Instance.CheckStuntsCount(stunts);

		KeyValuesDatabase kvdb = Database.KeyValuesDB;
		// Example with the default rates: 5 stunts and 300 m give 5 × 1 + 300 × 0.1 = 35 XP.
		int xpGained = Mathf.RoundToInt(stunts * kvdb.Get(XP.STUNT, 1.0f) + distance * kvdb.Get(XP.ONEMETER, 0.1f));
		
		// Display Endgame Results
		LootManager lootManager = AutoSingleton<LootManager>.Instance;
		// These amounts are read after the Add calls above, so they already include this run's
		// stars and bucks.
		int previousBucks = lootManager.Get(LootItemFactory.Create(LootItemType.buck)).Amount;
		int previousStars = lootManager.Get(LootItemFactory.Create(LootItemType.star)).Amount;

		int totalStars = statsManager.Overall.GetValue(Bike, GameStats.BikeStats.Type.totalStars);

		// Bucks fill the third slot; the single-jump and ragdoll slots get 0 in frenzy mode.
		GameEvents.OnGameEnded(distance, starsPickedUp, currentRunBucks, 0, 0, AutoSingleton<LevelsManager>.Instance.Current.Value, totalStars, Bike.BikeConfig.BikeID);
		GameEvents.OnGameRecordEnd(Bike, distance);
		
		MetroMenuEndRun endRun = MetroMenuPage.Create<MetroMenuFrenzyModeEndRun>();
		endRun.Setup(Bike, currentRunBucks, 0, previousBest, AutoSingleton<LevelsManager>.Instance.Current, xpGained,
		             previousBucks, previousStars, starsPickedUp, 0, null);
		
		AutoSingleton<MetroMenuStack>.Instance.Push(endRun, MetroAnimation.slideDown);

		Preference.Save(false);
		
	}

	/// <summary>
	/// Refreshes pickup colliders around the rider every 0.25 s until _runHasEnded is set. The first
	/// refresh comes after the first wait.
	/// </summary>
	IEnumerator UpdatePickups()
	{
		// If the flag is set during the wait, one more collider refresh still runs before the loop
		// exits.
		while (!_runHasEnded)
		{
			// Update colliders around the player
			yield return new WaitForSeconds(0.25f);

			// Update Colliders
			PickupManager.Instance.UpdateColliders(BikeController.RiderController.Rigidbody.transform.position);
		}
	}
	#endregion
}
