/*
 * Static events that link game systems: each On method raises its event and does nothing when no
 * handler is attached. The events are static, so handlers stay attached across scenes and keep
 * their targets alive until removed. A subscriber must therefore unsubscribe when it goes away.
 */
using System;

public static class GameEvents {

	public static event Action GameSetupStartedEvent;
	public static event Action GameSetupEndedEvent;
	/// <summary>
	/// The argument is the new slamming state.
	/// </summary>
	public static event Action<bool> SlammingStateChangedEvent;
	public static event Action CrashEvent;
	/// <summary>
	/// Carries the entered flag given to OnForceItemCollided.
	/// </summary>
	public static event Action<bool> ForceItemCollidedEvent;
	public static event Action MineItemCollidedEvent;
	public static event Action GameRecordStartEvent;
	public static event Action<Bike> BikeUnlockedEvent;
	public static event Action<Stunt> StuntEvent;
	/// <summary>
	/// The arguments are the previous state, then the current one.
	/// </summary>
	public static event Action<BikeBoost.BoostState, BikeBoost.BoostState> BoostStateChangedEvent;
	/// <summary>
	/// Argument order is distance, stars, bucks, starsSingleJump, ragdollDistance, level,
	/// totalStars, bikeID. Handlers must follow this order, because the types alone cannot tell the
	/// ints apart.
	/// </summary>
	public static event Action<int, int, int, int, int, int, int, string> GameEndedEvent;
	public static event Action<Bike, int> GameRecordEndEvent;
	/// <summary>
	/// The arguments are the number of retries, then their price.
	/// </summary>
	public static event Action<int, Price> RetryPurchasedEvent;

	public static void OnGameSetupStarted() {
		if (GameSetupStartedEvent != null) GameSetupStartedEvent();
	}

	public static void OnGameSetupEnded() {
		if (GameSetupEndedEvent != null) GameSetupEndedEvent();
	}

	public static void OnSlammingStateChanged(bool slamming) {
		if (SlammingStateChangedEvent != null) SlammingStateChangedEvent(slamming);
	}

	public static void OnBikeUnlocked(Bike bike) {
		if (BikeUnlockedEvent != null) BikeUnlockedEvent(bike);
	}

	public static void OnStunt(Stunt stunt) {
		if (StuntEvent != null) StuntEvent(stunt);
	}

	public static void OnCrash() {
		if (CrashEvent != null) CrashEvent();
	}

	public static void OnForceItemCollided(bool entered) {
		if (ForceItemCollidedEvent != null) ForceItemCollidedEvent(entered);
	}

	public static void OnMineItemCollided() {
		if (MineItemCollidedEvent != null) MineItemCollidedEvent();
	}

	public static void OnGameRecordStart() {
		if (GameRecordStartEvent != null) GameRecordStartEvent();
	}

	public static void OnGameEnded(int distance, int stars, int bucks, int starsSingleJump, int ragdollDistance, int level, int totalStars, string bikeID) {
		if (GameEndedEvent != null) GameEndedEvent(distance, stars, bucks, starsSingleJump, ragdollDistance, level, totalStars, bikeID);
	}

	public static void OnGameRecordEnd(Bike bike, int distance) {
		if (GameRecordEndEvent != null) GameRecordEndEvent(bike, distance);
	}

	public static void OnRetryPurchased(int retries, Price price) {
		if (RetryPurchasedEvent != null) RetryPurchasedEvent(retries, price);
	}

	public static void OnBoostStateChanged(BikeBoost.BoostState previous, BikeBoost.BoostState current) {
		if (BoostStateChangedEvent != null) BoostStateChangedEvent(previous, current);
	}
}
