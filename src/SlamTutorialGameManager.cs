/*
 * Sets up the camera, effects, bike, world and HUD for the slam tutorial, then counts slams from
 * GameEvents while a coroutine polls every frame. The event subscription made in Setup is removed
 * in OnDestroy. The coroutine ends in one of two ways: it reloads the scene after a crash, or it
 * calls the continuation once enough slams are counted.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The slamming tutorial: a ride on the given bike under the slam HUD. Each slam begun counts; at
/// TUTORIAL.SLAM_TARGET slams the continuation runs. A crash before that starts the tutorial again.
/// </summary>
public class SlamTutorialGameManager : AutoSingleton<SlamTutorialGameManager> {

	public int SlamCount { get; private set; }

	public void Setup(LoadConfigGame configGame) {
		PrefabSingleton<CameraGame>.Instance.Create();
		PrefabSingleton<CameraBackground>.Instance.Create();
		PrefabSingleton<GameSpecialFXManager>.Instance.Create();
		GameObject bikeObject = configGame.Bike.GameInstance;
		bikeObject.name = "Bike";
		BikeController bike = bikeObject.GetComponent<BikeController>() ?? bikeObject.GetComponentInChildren<BikeController>();
		bike.Setup(configGame.Bike);
		// Reseeds SeedUtil's shared generator before WorldManager.Create builds the world.
		SeedUtil.ResetSeed();
		AutoSingleton<WorldManager>.Instance.Create(GameMode.slammingTutorial, true, true, false);
		PrefabSingleton<CameraGame>.Instance.SetTarget(bike.transform);
		SlamTutorialHud hud = MetroMenuPage.Create<SlamTutorialHud>();
		hud.Setup(bike);
		AutoSingleton<MetroMenuStack>.Instance.Push(hud);
		GameEvents.SlammingStateChangedEvent += OnSlammingStateChanged;
		StartCoroutine(PlayCR(bike, configGame.Continuation));
	}

	protected override void OnDestroy() {
		GameEvents.SlammingStateChangedEvent -= OnSlammingStateChanged;
		base.OnDestroy();
	}

	/// <summary>
	/// Counts only the change into slamming; the matching false event is ignored, so each slam
	/// counts once.
	/// </summary>
	private void OnSlammingStateChanged(bool slamming) {
		if (slamming) {
			SlamCount++;
		}
	}

	private IEnumerator PlayCR(BikeController bike, Action continuation) {
		// Three slams are used when the key gives no other value.
		int target = Database.KeyValuesDB.Get<int>(TUTORIAL.SLAM_TARGET, 3);
		while (SlamCount < target) {
			// Waits until the crashed rider has stopped moving, then reloads instead of
			// continuing.
			if (bike.IsCrashed() && bike.RiderController.HasStoppedMoving()) {
				AutoSingleton<LoadingManager>.Instance.Reload();
				yield break;
			}
			yield return null;
		}
		continuation();
	}
}
