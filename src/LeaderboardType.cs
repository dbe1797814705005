/// <summary>
/// Leaderboards: longest distance, best 1k, 2k and 5k times, and most bucks.
/// </summary>
public enum LeaderboardType {
	longestDistance,
	best1kTime,
	best2kTime,
	best5kTime,
	mostBucksPickedUpSingleRun
}
