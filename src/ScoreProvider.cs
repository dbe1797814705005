using System;
using System.Collections.Generic;

/// <summary>
/// Base of the leaderboard sources: keeps the best score of each leaderboard in a cache.
/// </summary>
public abstract class ScoreProvider {

	protected Dictionary<LeaderboardType, List<LeaderboardScore>> _scoresCache = new Dictionary<LeaderboardType, List<LeaderboardScore>>();

	protected ScoreProvider() {
		Register();
	}

	protected abstract void Register();
	public abstract void Unregister();
	protected abstract string PlayerId();
	protected abstract string PlayerAlias();
	protected abstract SocialPlatform GetSocialPlatform();
	public abstract void SubmitScore(LeaderboardType leaderboardType, string id, int score, string meta = null);
	public abstract void SubmitScore(List<Score> scores);
	public abstract void CacheScores();
	public abstract void RegisterRetrieveScores();
	public abstract void UnregisterRetrieveScores();

	/// <summary>
	/// Keeps the score when it beats the cached best (a lower time for the time leaderboards) and
	/// tells whether it did.
	/// </summary>
	protected bool UpdateLocalScore(LeaderboardType leaderboardType, int score, string meta) {
		List<LeaderboardScore> scores;
		if (_scoresCache.TryGetValue(leaderboardType, out scores) && scores.Count > 0) {
			bool lowerIsBetter = leaderboardType == LeaderboardType.best1kTime || leaderboardType == LeaderboardType.best2kTime || leaderboardType == LeaderboardType.best5kTime;
			if (lowerIsBetter ? score >= scores[0]._value : score <= scores[0]._value) {
				return false;
			}
		}
		_scoresCache[leaderboardType] = new List<LeaderboardScore> { new LeaderboardScore(PlayerAlias(), PlayerId(), score, GetSocialPlatform(), meta) };
		return true;
	}

	public event Action<LeaderboardType> ScoreDownloadedEvent;

	protected void OnScoreDownloaded(LeaderboardType leaderboardType) {
		if (ScoreDownloadedEvent != null) ScoreDownloadedEvent(leaderboardType);
	}
}
