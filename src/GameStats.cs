/*
 * Keeps per-bike statistics, keyed by bike ID, each a map from stat type to value. Record methods
 * go through Stats, which creates a bike's entry on first touch, and through BikeStats.Record,
 * which either sums or keeps the maximum depending on the type's position in the enum. A run's
 * object collects values, then EndGame on the overall object folds them in with its own rule.
 * ToJsonData and FromJsonData write and read the same nested shape. AddBike must come before the
 * record methods that take no bike, since those use the bike it set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Stats by bike, for one run or for all runs, saved as JSON {bikeID: {type: value}}.
/// </summary>
public class GameStats {

	/// <summary>
	/// Stats of one bike; any value missing from Values reads as 0.
	/// </summary>
	public class BikeStats {

		/// <summary>
		/// Counters add up in a run and over runs; pickups add up in a run and the overall stats keep
		/// the best run; records keep the highest value.
		/// </summary>
		public enum Type {
			numberOfStunts, perfectLandings, perfectSlamLandings, totalJumpLength, totalWheelieDistance, upsideDownSlams,
			forceItemsOnBike, forceItemsOnRider, minesOnBike, minesOnRider, totalDistance, totalStars,
			starsPickedUp, bucksPickedUp,
			/// <summary>
			/// Members from maxDistance on keep the maximum in Record, and members from
			/// starsPickedUp on keep it in EndGame. Inserting or moving a member therefore changes
			/// how it adds up.
			/// </summary>
			maxDistance, maxHeight, maxAltitude, maxUpsideDownDistance, mostFlip, maxJumpLength, maxWheelieDistance, mostStunt,
			mostConsecutiveLanding, starsPickedUpSingleJump, maxFrenzyDistance, afterCrashMaxDistance, longestRaceInTime, mostRagdollFlip
		}

		public Dictionary<Type, float> Values = new Dictionary<Type, float>();

		public float Get(Type type) {
			float value;
			return Values.TryGetValue(type, out value) ? value : 0f;
		}

		public void Record(Type type, float value) {
			// For example, numberOfStunts recorded as 3 then 2 gives 5, while maxHeight recorded
			// as 10 then 7 stays 10.
			Values[type] = type < Type.maxDistance ? Get(type) + value : Math.Max(Get(type), value);
		}
	}

	private Dictionary<string, BikeStats> _bikes = new Dictionary<string, BikeStats>();
	/// <summary>
	/// The bike that the bike-less record methods write to. AddBike sets it, and those methods
	/// write under whatever ID it holds.
	/// </summary>
	private string _currentBikeID = string.Empty;

	public static GameStats FromJsonData(Hashtable data) {
		GameStats gameStats = new GameStats();
		foreach (DictionaryEntry bike in data) {
			BikeStats stats = gameStats.Stats((string)bike.Key);
			foreach (DictionaryEntry value in (Hashtable)bike.Value) {
				BikeStats.Type type;
				// Names must match exactly, and unknown names are skipped instead of failing the
				// load. Keys must be strings and each bike's value a Hashtable, or the casts
				// throw.
				if (Enum.TryParse((string)value.Key, out type)) {
					stats.Values[type] = JsonUtil.ToFloat(value.Value, 0f);
				}
			}
		}
		return gameStats;
	}

	public Hashtable ToJsonData() {
		Hashtable data = new Hashtable();
		foreach (KeyValuePair<string, BikeStats> bike in _bikes) {
			Hashtable values = new Hashtable();
			foreach (KeyValuePair<BikeStats.Type, float> value in bike.Value.Values) {
				// Type names become the keys, the shape that FromJsonData reads back.
				values[value.Key.ToString()] = value.Value;
			}
			data[bike.Key] = values;
		}
		return data;
	}

	public void Clear() {
		_bikes.Clear();
	}

	public void AddBike(Bike bike) {
		_currentBikeID = bike.BikeConfig.BikeID;
		// Creates the bike's entry now, so it is saved even if the run records nothing.
		Stats(_currentBikeID);
	}

	/// <summary>
	/// Folds the run's stats of the bike into these ones, and adds the run's distance and stars to
	/// the totals.
	/// </summary>
	public void EndGame(GameStats run, Bike bike) {
		BikeStats runStats = run.Stats(bike.BikeConfig.BikeID);
		BikeStats stats = Stats(bike.BikeConfig.BikeID);
		foreach (KeyValuePair<BikeStats.Type, float> value in runStats.Values) {
			// Counters sum, while starsPickedUp and the types after it keep the best value. For
			// example, a 25-star run against a best of 40 leaves starsPickedUp at 40, while
			// totalStars grows by 25 below.
			stats.Values[value.Key] = value.Key < BikeStats.Type.starsPickedUp ? stats.Get(value.Key) + value.Value : Math.Max(stats.Get(value.Key), value.Value);
		}
		// totalDistance and totalStars come before maxDistance in the enum, so Record adds the
		// run's values to them.
		stats.Record(BikeStats.Type.totalDistance, runStats.Get(BikeStats.Type.maxDistance));
		stats.Record(BikeStats.Type.totalStars, runStats.Get(BikeStats.Type.starsPickedUp));
	}

	public int GetValue(Bike bike, BikeStats.Type type) {
		// Truncates toward zero; reading a bike not seen before creates an empty entry for it.
		return (int)Stats(bike.BikeConfig.BikeID).Get(type);
	}

	public int GetMax(BikeStats.Type type) {
		// Because it starts at 0, all-negative values or no bikes at all give 0.
		float max = 0f;
		foreach (BikeStats stats in _bikes.Values) {
			max = Math.Max(max, stats.Get(type));
		}
		return (int)max;
	}

	public float GetTotal(BikeStats.Type type) {
		float total = 0f;
		foreach (BikeStats stats in _bikes.Values) {
			total += stats.Get(type);
		}
		return total;
	}

	private BikeStats Stats(string bikeID) {
		BikeStats stats;
		// Every lookup creates a missing entry, so reads can also add bikes, which ToJsonData then
		// writes.
		if (!_bikes.TryGetValue(bikeID, out stats)) {
			stats = new BikeStats();
			_bikes[bikeID] = stats;
		}
		return stats;
	}

	private void Record(Bike bike, BikeStats.Type type, float value) {
		Stats(bike.BikeConfig.BikeID).Record(type, value);
	}

	public void RecordNumberOfStunts(Bike bike, int count) { Record(bike, BikeStats.Type.numberOfStunts, count); }
	public void RecordMostStunt(Bike bike, int count) { Record(bike, BikeStats.Type.mostStunt, count); }
	public void RecordConsecutiveLanding(Bike bike, int count, Stunt stunt) { Record(bike, BikeStats.Type.mostConsecutiveLanding, count); }
	public void RecordPerfectLanding(Bike bike, int count) { Record(bike, BikeStats.Type.perfectLandings, count); }
	public void RecordPerfectSlamLanding(Bike bike, int count) { Record(bike, BikeStats.Type.perfectSlamLandings, count); }
	public void RecordMostFlip(Bike bike, int count) { Record(bike, BikeStats.Type.mostFlip, count); }
	public void RecordMostRagdollFlip(Bike bike, int count) { Record(bike, BikeStats.Type.mostRagdollFlip, count); }
	public void RecordHeight(Bike bike, float height) { Record(bike, BikeStats.Type.maxHeight, height); }
	public void RecordAltitude(Bike bike, float altitude) { Record(bike, BikeStats.Type.maxAltitude, altitude); }
	public void RecordJumpLength(Bike bike, float length) { Record(bike, BikeStats.Type.maxJumpLength, length); }
	public void RecordTotalJumpLength(Bike bike, float length) { Record(bike, BikeStats.Type.totalJumpLength, length); }
	public void RecordTotalDistanceOnWheelie(Bike bike, float distance) { Record(bike, BikeStats.Type.totalWheelieDistance, distance); }
	public void RecordMaxWheelieDistance(Bike bike, float distance) { Record(bike, BikeStats.Type.maxWheelieDistance, distance); }
	public void RecordStarsMadeByBike(Bike bike, int stars) { Record(bike, BikeStats.Type.starsPickedUp, stars); }
	public void RecordStarsMadeByBikeSingleJump(Bike bike, int stars) { Record(bike, BikeStats.Type.starsPickedUpSingleJump, stars); }
	public void RecordBucksMadeByBike(Bike bike, int bucks) { Record(bike, BikeStats.Type.bucksPickedUp, bucks); }
	public void RecordMaxDistance(Bike bike, float distance) { Record(bike, BikeStats.Type.maxDistance, distance); }
	public void RecordMaxFrenzyDistance(Bike bike, int distance) { Record(bike, BikeStats.Type.maxFrenzyDistance, distance); }
	public void RecordAfterCrashMaxDistance(Bike bike, float distance) { Record(bike, BikeStats.Type.afterCrashMaxDistance, distance); }
	public void RecordLongestRaceInTime(Bike bike, float time) { Record(bike, BikeStats.Type.longestRaceInTime, time); }
	/// <summary>
	/// Adds 1 per call to the current bike's count.
	/// </summary>
	public void RecordUpsideDownSlam() { Stats(_currentBikeID).Record(BikeStats.Type.upsideDownSlams, 1); }
	public void RecordUpsideDownDistance(float distance) { Stats(_currentBikeID).Record(BikeStats.Type.maxUpsideDownDistance, distance); }
	/// <summary>
	/// onBike picks the bike or the rider counter, and count is added to it.
	/// </summary>
	public void RecordForceItemCollision(int count, bool onBike) { Stats(_currentBikeID).Record(onBike ? BikeStats.Type.forceItemsOnBike : BikeStats.Type.forceItemsOnRider, count); }
	public void RecordMineExplosion(int count, bool onBike) { Stats(_currentBikeID).Record(onBike ? BikeStats.Type.minesOnBike : BikeStats.Type.minesOnRider, count); }
}
