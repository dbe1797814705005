/*
 * Drives the riding game frame by frame: bike setup, tilting and slamming, crashes, gadgets,
 * pickups and items, stunt grading, combos, speed resistance and ground generation. Trial gives
 * each test a fresh engine, the tables and prefabs, a fixed Random seed and a single-player load,
 * then records each stunt in _stunts. The stunt tests bypass real physics. Air holds the bike
 * kinematic, Contact forces each wheel's private grounded flag before every step, and Spin turns
 * the bike 7 degrees a step. A test therefore decides exactly when the wheels touch and how far
 * the bike has turned.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class RidingTests {

	/// <summary>
	/// Filled by the StuntEvent handler that Trial adds. xUnit makes a new class instance for each
	/// test, so the list starts empty each time.
	/// </summary>
	private readonly List<StuntID> _stunts = new List<StuntID>();

	/// <summary>The single-player ride as the loader sets it up: data, prefabs, then BikeTrialManager with the bike (through SinglePlayerGameManager).</summary>
	private BikeController Trial(string bikeId = "free", int seed = 1) {
		TestHost.Fresh();
		AutoSingleton<Database>.Instance.Create();
		Host.Step();
		Prefabs.Register();
		// A fixed seed makes the load's UnityEngine.Random draws repeat from run to run.
		UnityEngine.Random.seed = seed;
		AutoSingleton<LoadingManager>.Instance.Load(new LoadConfigGame(BikesFactory.Create(bikeId), GameMode.single, null), false);
		// Two frames let the load build the trial, because BikeTrialManager.Instance is read
		// straight after.
		Host.RunFrames(2);
		// Subscribed after Fresh cleared the event hubs, so only this test's stunts land in the
		// list.
		GameEvents.StuntEvent += s => _stunts.Add(s.StuntID);
		return BikeTrialManager.Instance.BikeController;
	}

	private static void Hold(KeyCode key, bool down) {
		Host.HoldKey(key, down);
	}

	private static int Stat(BikeController bike, GameStats.BikeStats.Type type) {
		return AutoSingleton<GameStatsManager>.Instance.CurrentRun.GetValue(bike.Bike, type);
	}

	private static void Place(BikeController bike, Vector3 position, float angle) {
		bike.transform.position = position;
		bike.transform.rotation = Quaternion.Euler(0f, 0f, angle);
		// Zeroing both velocities starts the bike from rest in the pose just set.
		bike.Rigidbody.velocity = Vector3.zero;
		bike.Rigidbody.angularVelocity = Vector3.zero;
	}

	// ---- the jobs, as the game joins them ----

	[Fact]
	public void TrialSetsUpTheBikeFromTheTablesWithTheRiderOnItAndRidesTheGround() {
		BikeController bike = Trial("rapido");
		Assert.Equal(50f, bike.Settings._maxSpeed);
		Assert.Equal(210f, bike.Rigidbody.mass);
		Assert.Same(bike, bike.RiderController.BikeController);
		Assert.Same(bike.transform, bike.RiderController.transform.parent);
		// Four seconds with no input move the bike past x 20 on the ground. Some gas is burnt, and
		// the rider sits above the bike within 1 m.
		Host.Run(4f);
		Assert.True(bike.Position.x > 20f && bike.IsTouchingGround() && !bike.IsCrashed());
		Assert.True(bike.BikeGas.Gas01 < 1f);
		Vector3 rider = bike.RiderController.Position - bike.Position;
		Assert.True(rider.y > 0.3f && rider.magnitude < 1f);
	}

	[Fact]
	public void TrialTiltsAndSlamsInTheAirAndReloadsOnR() {
		BikeController bike = Trial();
		List<bool> slams = new List<bool>();
		GameEvents.SlammingStateChangedEvent += slams.Add;
		Place(bike, new Vector3(0f, 30f, 0f), 0f);
		Hold(KeyCode.LeftArrow, true);
		Host.RunFrames(10);
		Assert.True(bike.Rigidbody.angularVelocity.z > 0.5f);
		Hold(KeyCode.LeftArrow, false);
		Hold(KeyCode.DownArrow, true);
		float before = bike.Velocity.y;
		Host.RunFrames(10);
		Assert.True(bike.Slamming);
		// Ten steps of gravity alone lower the y velocity by 10 × fixedDeltaTime × 9.81; falling
		// more than 4 m/s beyond that shows the slam pushing down.
		Assert.True(bike.Velocity.y < before - 10 * Time.fixedDeltaTime * 9.81f - 4f);
		Hold(KeyCode.DownArrow, false);
		Host.RunFrames(2);
		Assert.Equal(new[] { true, false }, slams);

		// R reloads the trial: the old bike is destroyed and a new one starts near x 0.
		Host.PressKey(KeyCode.R);
		Host.RunFrames(3);
		// == uses Unity's overloaded comparison, which treats a destroyed object as null;
		// Assert.Null would only check the reference.
		Assert.True(bike == null);
		Assert.True(BikeTrialManager.Instance.BikeController.Position.x < 1f);
	}

	[Fact]
	public void TheBikeCrashesLandingUpsideDownAndThrowsTheRiderFree() {
		BikeController bike = Trial();
		int crashes = 0;
		GameEvents.CrashEvent += () => crashes++;
		// With the spring powerup active, the crash can be checked for the SpringLines effect on
		// the rider.
		AutoSingleton<PowerupManager>.Instance.Activate(PowerupID.spring);
		Place(bike, new Vector3(0f, 3f, 0f), 180f);
		TestHost.RunUntil(bike.IsCrashed, 3f);
		Assert.True(bike.IsCrashed());
		Assert.Equal(1, crashes);
		RiderController rider = bike.RiderController;
		// Two frames after the crash let the rider be thrown: it has no parent and no joint left
		// to the bike body.
		Host.RunFrames(2);
		Assert.True(rider._butt.Find("SpringLines(Clone)").GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(rider.transform.parent);
		Assert.DoesNotContain(rider.GetComponentsInChildren<Joint>(), j => j.connectedBody == bike.Rigidbody);

		// Tilted while crashed the ragdoll spins and its flips are recorded; it comes to rest.
		Hold(KeyCode.LeftArrow, true);
		Host.Run(2f);
		Hold(KeyCode.LeftArrow, false);
		Assert.True(Stat(bike, GameStats.BikeStats.Type.mostRagdollFlip) >= 1);
		TestHost.RunUntil(rider.HasStoppedMoving, 20f);
		Assert.True(rider.HasStoppedMoving());
	}

	[Fact]
	public void TheBikeCrashesRollingBackWithNoGas() {
		BikeController bike = Trial();
		Host.Run(1f);
		// Adding -1000 gas empties the tank whatever it held. A backward push of 2 m/s then
		// crashes the bike within two frames.
		bike.BikeGas.AddGas(-1000f);
		Assert.False(bike.HasGas());
		bike.Rigidbody.velocity = new Vector3(-2f, 0f, 0f);
		Host.RunFrames(2);
		Assert.True(bike.IsCrashed());
	}

	[Fact]
	public void WheelContactAndRotationReadAsStuntsAndALandedComboGrantsStarsAndBoost() {
		BikeController bike = Trial();
		List<BikeBoost.BoostState> states = new List<BikeBoost.BoostState>();
		GameEvents.BoostStateChangedEvent += (from, to) => states.Add(to);
		// After 5 airborne steps, 280 degrees of left tilt (40 steps of 7) is a backflip. One step
		// with both wheels down and no time on one wheel grades as a perfect landing.
		Air(bike, 5);
		Hold(KeyCode.LeftArrow, true);
		Spin(bike, 280f);
		Hold(KeyCode.LeftArrow, false);
		Contact(bike, true, true, 1);
		Assert.Equal(new[] { StuntID.backFlip, StuntID.perfectLanding }, _stunts);
		// The backflip's 3 stars, doubled by the perfect landing, give 6.
		Assert.Equal(6, Stat(bike, GameStats.BikeStats.Type.starsPickedUpSingleJump));
		Assert.Equal(1, Stat(bike, GameStats.BikeStats.Type.mostFlip));
		Assert.True(bike.IsBoosting());
		Assert.Equal(new[] { BikeBoost.BoostState.boost }, states);
	}

	[Fact]
	public void RiderHeadHitsAndTheEndPoseAreCheckedForAchievements() {
		BikeController bike = Trial();
		Place(bike, new Vector3(0f, 3f, 0f), 180f);
		TestHost.RunUntil(bike.IsCrashed, 3f);
		Host.Run(1f);
		GameEvents.OnStunt(AutoSingleton<StuntManager>.Instance.GetStunt(StuntID.landing));
		Assert.Contains("ouch", Preference.GetString("ACHIEVEMENTS", string.Empty));

		RiderAnalyser analyser = bike.RiderController.GetComponent<RiderAnalyser>();
		// These rotations put the rider's parts into a pose that IsLookingAtTheStar accepts.
		// Ending the game in that pose saves "meaningLife".
		analyser._butt.localRotation = Quaternion.Euler(0f, 0f, 300f);
		analyser._head.localRotation = Quaternion.Euler(0f, 0f, 300f);
		analyser._arms[1].localRotation = Quaternion.Euler(0f, 0f, 30f);
		analyser._legs[0].localRotation = Quaternion.Euler(0f, 0f, 300f);
		analyser._legs[1].localRotation = Quaternion.Euler(0f, 0f, 0f);
		analyser._feet[1].localRotation = Quaternion.Euler(0f, 0f, 100f);
		Assert.True(analyser.IsLookingAtTheStar());
		GameEvents.OnGameEnded(0, 0, 0, 0, 0, 1, 0, "free");
		Assert.Contains("meaningLife", Preference.GetString("ACHIEVEMENTS", string.Empty));
	}

	[Fact]
	public void TheJetpackThrustsWhileTouchedOnItsGasAndTakesGasPickups() {
		BikeController bike = Trial();
		bike.RiderController.AddGadget(GadgetID.jetPack);
		JetPackGadget gadget = (JetPackGadget)AutoSingleton<GadgetsManager>.Instance.GetGadget(GadgetID.jetPack);
		Host.Run(1f);
		// The jetpack only becomes usable after the crash throws the rider.
		bike.Crash();
		Host.RunFrames(2);
		Assert.True(bike.RiderController.IsGadgetEnabled);
		float gas = gadget.GasLeft;
		Host.HoldTouch(0, 100f, 100f);
		Host.Run(0.5f);
		Host.ReleaseTouch(0);
		Host.Step();
		Assert.True(bike.RiderController.Velocity.y > 5f);
		// A 0.5 s touch should burn about 0.5 gas; the range allows 0.02 either way.
		Assert.InRange(gadget.GasLeft, gas - 0.52f, gas - 0.48f);

		// A gas pickup gives the jetpack half its value (2.5), up to its capacity.
		Pickup(CollectibleType.gas, bike.RiderController.Position + bike.RiderController.Velocity * Time.fixedDeltaTime);
		Assert.Equal(gadget.GasCapacity, gadget.GasLeft);

		// Touched on, it burns all its gas and then breaks away.
		Host.HoldTouch(0, 100f, 100f);
		// Holding for the full capacity plus 0.5 s empties the jetpack, and the JetPack object is
		// then gone from the rider's body.
		Host.Run(gadget.GasCapacity + 0.5f);
		Host.ReleaseTouch(0);
		Assert.Null(bike.RiderController.Rigidbody.transform.Find("JetPack(Clone)"));
	}

	[Fact]
	public void TheStuntBallBouncesLosingABouncePerGroundContactAndBreaksAtZero() {
		BikeController bike = Trial();
		bike.RiderController.AddGadget(GadgetID.stuntBall);
		StuntBallGadget gadget = (StuntBallGadget)AutoSingleton<GadgetsManager>.Instance.GetGadget(GadgetID.stuntBall);
		Host.Run(1f);
		bike.Crash();
		Host.RunFrames(2);
		RiderGadgetBehaviour ball = bike.RiderController.Gadget;
		Assert.True(ball.IsEnabled && ball.Rigidbody != null);
		// Runs until the first ground contact uses a bounce, taking the count from 5 to 4.
		TestHost.RunUntil(() => gadget.BounceLeft < 5, 5f);
		Assert.Equal(4, gadget.BounceLeft);
		// Each ground contact turns the squash axis to the ground's normal.
		Assert.InRange(Mathf.Abs(ball.transform.Find("StuntBall(Clone)/MeshPivot").up.y), 0.98f, 1f);
		TestHost.RunUntil(() => !ball.IsEnabled, 30f);
		Assert.Equal(0, gadget.BounceLeft);
		Assert.True(ball.transform.Find("StuntBall(Clone)/Pivot").gameObject.activeSelf);
	}

	// ---- items ----

	/// <summary>Puts an active pickup of that type where the bike or rider will meet it, and lets it fly there.</summary>
	private static void Pickup(CollectibleType type, Vector3 at) {
		// Spawns the collectible's prefab at the point and activates it; 2 s of frames let it
		// reach the bike or rider.
		GameObject go = (GameObject)Object.Instantiate(AutoSingleton<CollectibleManager>.Instance.GetCollectible(type).Prefab, at, Quaternion.identity);
		go.GetComponent<CollectibleItem>().Activate();
		Host.Run(2f);
	}

	/// <summary>The trial with no items along the ground.</summary>
	private BikeController BareTrial() {
		BikeController bike = Trial();
		// DestroyImmediate removes the ground items at once, so only the items a test places can
		// change the counts.
		Object.DestroyImmediate(PickupManager.Instance.gameObject);
		Host.Run(1f);
		return bike;
	}

	[Fact]
	public void PickupsFlyToTheBikeAndAreCounted() {
		BikeController bike = BareTrial();
		// All four pickups start 10 m ahead, and each is taken once. The jetpack pickup adds one
		// jetPack to the loot inventory.
		Pickup(CollectibleType.star, bike.Position + new Vector3(10f, 0f, 0f));
		Pickup(CollectibleType.buck, bike.Position + new Vector3(10f, 0f, 0f));
		float gas = bike.BikeGas.Gas01;
		Pickup(CollectibleType.gas, bike.Position + new Vector3(10f, 0f, 0f));
		Pickup(CollectibleType.jetPack, bike.Position + new Vector3(10f, 0f, 0f));
		Assert.Equal(1, Stat(bike, GameStats.BikeStats.Type.starsPickedUp));
		Assert.Equal(1, Stat(bike, GameStats.BikeStats.Type.bucksPickedUp));
		Assert.True(bike.BikeGas.Gas01 > gas);
		Assert.Equal(1, AutoSingleton<LootManager>.Instance.Get(LootItemFactory.Create("jetPack")).Amount);
	}

	[Fact]
	public void AForceZonePushesAMineBlowsUpAndACrateThrowsOutItsContents() {
		BikeController bike = BareTrial();
		List<bool> zone = new List<bool>();
		GameEvents.ForceItemCollidedEvent += zone.Add;
		// The Accel zone 2 m ahead reports entry (true) and exit (false) and leaves the bike more
		// than 5 m/s faster.
		Object.Instantiate(Resources.Load("Pickups/Accel"), bike.Position + new Vector3(2f, 0f, 0f), Quaternion.identity);
		float speed = bike.Velocity.x;
		Host.Run(1f);
		Assert.Equal(new[] { true, false }, zone);
		Assert.True(bike.Velocity.x > speed + 5f);

		int mines = 0;
		GameEvents.MineItemCollidedEvent += () => mines++;
		Object.Instantiate(Resources.Load("Pickups/Mine"), bike.Position + new Vector3(1f, 0f, 0f), Quaternion.identity);
		Host.Run(0.3f);
		Assert.Equal(1, mines);
		Assert.True(bike.Velocity.y > 5f);

		// A fresh bare trial is used for the crate, so the mine's effects do not carry over. What
		// the crate throws out is counted as stars or bucks.
		bike = BareTrial();
		Object.Instantiate(Resources.Load("Pickups/Crate"), bike.Position + new Vector3(1f, 0f, 0f), Quaternion.identity);
		Host.Run(1.5f);
		int stars = Stat(bike, GameStats.BikeStats.Type.starsPickedUp) + Stat(bike, GameStats.BikeStats.Type.bucksPickedUp);
		Assert.True(stars >= 1);
	}

	[Fact]
	public void PickupsAlongTheGroundAreSwitchedOnAsThePlayerComesNear() {
		Trial();
		Item[] items = PickupManager.Instance.GetComponentsInChildren<Item>();
		// An item beyond x 200 starts with its collider off. Updating from a point 30 m short of
		// it switches the collider on.
		CollectibleItem far = System.Array.Find(items, i => i is CollectibleItem && i.Position.x > 200f) as CollectibleItem;
		Assert.False(far.Collider.enabled);
		PickupManager.Instance.UpdateColliders(new Vector3(far.Position.x - 30f, 0f, 0f));
		Assert.True(far.Collider.enabled);
	}

	// ---- the rules ----

	private static void Contact(BikeController bike, bool back, bool front, int steps) {
		// WheelCollider's private _grounded flag is set by reflection, so each step sees the
		// chosen contact rather than what physics finds.
		FieldInfo grounded = typeof(WheelCollider).GetField("_grounded", BindingFlags.Instance | BindingFlags.NonPublic);
		WheelCollider backWheel = bike.transform.Find("BackWheel Collider").GetComponent<WheelCollider>();
		WheelCollider frontWheel = bike.transform.Find("FrontWheel Collider").GetComponent<WheelCollider>();
		for (int i = 0; i < steps; i++) {
			grounded.SetValue(backWheel, back);
			grounded.SetValue(frontWheel, front);
			Host.Step();
		}
	}

	/// <summary>Holds the bike still (kinematic) and puts it in the air for some steps.</summary>
	private void Air(BikeController bike, int steps) {
		// Kinematic, so gravity does not move the bike while contact is faked.
		bike.Rigidbody.isKinematic = true;
		Place(bike, new Vector3(0f, 10f, 0f), 0f);
		// Two grounded steps come first, so the airborne steps that follow begin a new jump; the
		// stunts this produces are then cleared.
		Contact(bike, true, true, 2);
		Contact(bike, false, false, steps);
		_stunts.Clear();
	}

	/// <summary>Turns the bike in the air by the angle, 7 degrees a step.</summary>
	private static void Spin(BikeController bike, float degrees) {
		// done moves 7 degrees in the direction of the sign until it reaches the angle. Each turn
		// is a whole number of steps and may overshoot: 280 takes 40 steps, and 260 takes 38 steps
		// (266).
		for (float done = 0f; Mathf.Abs(done) < Mathf.Abs(degrees); done += Mathf.Sign(degrees) * 7f) {
			bike.transform.rotation = Quaternion.Euler(0f, 0f, bike.transform.eulerAngles.z + Mathf.Sign(degrees) * 7f);
			Contact(bike, false, false, 1);
		}
	}

	/// <summary>
	/// Steps on the back wheel alone before both touch: 0 grades perfect, 2 great, 4 good, 10 plain
	/// landing, 50 a wheelie landing. Only the 50-step row also records backWheelie.
	/// </summary>
	[Theory]
	[InlineData(0, StuntID.perfectLanding)]
	[InlineData(2, StuntID.greatLanding)]
	[InlineData(4, StuntID.goodLanding)]
	[InlineData(10, StuntID.landing)]
	[InlineData(50, StuntID.wheelieLanding)]
	public void LandingsAreGradedByTheTimeOnOneWheel(int steps, StuntID grade) {
		BikeController bike = Trial();
		Air(bike, 10);
		Contact(bike, true, false, steps);
		Contact(bike, true, true, 1);
		Assert.Equal(grade, _stunts[_stunts.Count - 1]);
		Assert.Equal(steps == 50, _stunts.Contains(StuntID.backWheelie));
	}

	[Fact]
	public void AWheelieGoesOnAfterAJumpLandedOnItsWheelMeasuredFromTheLanding() {
		BikeController bike = Trial();
		Air(bike, 10);
		// After a 50-step wheelie landing, 5 steps in the air and a new back-wheel touch, the bike
		// moves 8 m over further back-wheel steps. The max wheelie distance of 8 counts from that
		// last landing.
		Contact(bike, true, false, 50);
		Contact(bike, false, false, 5);
		Contact(bike, true, false, 1);
		bike.transform.position += new Vector3(8f, 0f, 0f);
		Contact(bike, true, false, 3);
		Contact(bike, true, true, 1);
		Assert.Equal(8, Stat(bike, GameStats.BikeStats.Type.maxWheelieDistance));
	}

	[Fact]
	public void ALandingAfterHalfASecondWithNoInputIsHandsFree() {
		BikeController bike = Trial();
		// 30 airborne steps with no keys held, then a two-wheel landing, give hands-free as the
		// last stunt.
		Air(bike, 30);
		Contact(bike, true, true, 1);
		Assert.Equal(StuntID.handsFreeLanding, _stunts[_stunts.Count - 1]);
	}

	[Fact]
	public void FlipsCountTwoHalfTurnsOneWayAndATumblerIsAFlipEachWayInOneJump() {
		BikeController bike = Trial();
		Air(bike, 2);
		// 260 degrees (38 steps, 266) records no flip. Adding 20 (3 steps, 287) and then 100 back
		// (15 steps, 105) gives a backFlip. A further 180 back (26 steps, 182) turns 287 the other
		// way, giving a frontFlip and then a tumbler.
		Spin(bike, 260f);
		Assert.Empty(_stunts);
		Spin(bike, 20f);
		Spin(bike, -100f);
		Assert.Equal(new[] { StuntID.backFlip }, _stunts);
		Spin(bike, -180f);
		Assert.Equal(new[] { StuntID.backFlip, StuntID.frontFlip, StuntID.tumbler }, _stunts);
	}

	[Fact]
	public void RepeatedStuntsInAComboDecayAndTheLandingMultipliesThem() {
		BikeController bike = Trial();
		Host.Run(0.5f);
		StuntManager stunts = AutoSingleton<StuntManager>.Instance;
		// A landing with nothing before it gives no boost. A backflip followed by a landing gives
		// plain boost and 3 stars.
		GameEvents.OnStunt(stunts.GetStunt(StuntID.landing));
		Assert.False(bike.BikeBoost.IsBoosting());
		GameEvents.OnStunt(stunts.GetStunt(StuntID.backFlip));
		GameEvents.OnStunt(stunts.GetStunt(StuntID.landing));
		Assert.True(bike.BikeBoost.IsBoosting() && !bike.BikeBoost.IsMegaBoosting());
		Assert.Equal(3, Stat(bike, GameStats.BikeStats.Type.starsPickedUpSingleJump));

		for (int i = 0; i < 3; i++) {
			GameEvents.OnStunt(stunts.GetStunt(StuntID.backFlip));
		}
		GameEvents.OnStunt(stunts.GetStunt(StuntID.perfectLanding));
		// 3 stars at 1, 0.9 and 0.8, times 2: 16 stars thrown out; the combo fills the mega boost.
		Assert.Equal(16, Stat(bike, GameStats.BikeStats.Type.starsPickedUpSingleJump));
		Assert.True(bike.BikeBoost.IsMegaBoosting());
	}

	[Fact]
	public void ResistanceFadesWithSpeedAndIsZeroAtAndAboveTheCap() {
		BikeController bike = Trial();
		bike.Rigidbody.isKinematic = true;
		// Backward and zero speed keep the full factor of 1, 20 gives 0.75, and 40 and 60 give 0.
		// Values are compared to 3 decimal places.
		float[] speeds = { -5f, 0f, 20f, 40f, 60f };
		float[] factors = { 1f, 1f, 0.75f, 0f, 0f };
		for (int i = 0; i < speeds.Length; i++) {
			bike.Rigidbody.velocity = new Vector3(speeds[i], 0f, 0f);
			Assert.Equal(factors[i], bike.ResistanceFactor(), 3);
		}
	}

	[Fact]
	public void TheSameSeedGivesTheSameGround() {
		// Each call boots a fresh engine, so only the seed decides the ground; the first sample,
		// at x 0, is -1.
		float[] first = Ground(7), again = Ground(7), other = Ground(8);
		Assert.Equal(first, again);
		Assert.NotEqual(first, other);
		Assert.Equal(-1f, first[0]);
	}

	private static float[] Ground(int seed) {
		TestHost.Fresh();
		AutoSingleton<Database>.Instance.Create();
		Host.Step();
		// The seed is set before GroundManager is created.
		SeedUtil.SetSeed(seed);
		AutoSingleton<GroundManager>.Instance.Create();
		// 40 heights, one every 50 m, from x 0 to 1950.
		float[] heights = new float[40];
		for (int i = 0; i < heights.Length; i++) {
			heights[i] = AutoSingleton<GroundManager>.Instance.GetGroundHeight(i * 50f);
		}
		return heights;
	}
}
