/*
 * Keeps the player's best leaderboard scores on the device rather than on a server. Submitted
 * scores go to UpdateLocalScore, and when it returns true, the first entry of each leaderboard in
 * _scoresCache is written as JSON to the LocalLeaderboards preference. CacheScores reads that JSON
 * back into the cache at registration and again when the Game Center authentication or Facebook
 * user info events fire. Each loaded leaderboard is reported through OnScoreDownloaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class ScoreProviderLocal : ScoreProvider
{
	protected override void Register()
	{
		CacheScores();
		
		AutoSingleton<SocialManager>.Instance.OnGameCenterAuthentificationEvent += CacheScores;
		GameFacebookManager.OnUserInfoLoaded += CacheScores;
	}

	public override void Unregister()
	{
		// The Game Center handler is removed only when SocialManager already exists, while the
		// Facebook handler is always removed.
		if (AutoSingleton<SocialManager>.IsCreated())
		{
			AutoSingleton<SocialManager>.Instance.OnGameCenterAuthentificationEvent -= CacheScores;
		}
		GameFacebookManager.OnUserInfoLoaded -= CacheScores;
	}
	
	protected override string PlayerId()
	{
		return AutoSingleton<BackendCredentialsManager>.Instance.GetCurrentCredentials().Rid;
	}

	protected override string PlayerAlias()
	{
		return AutoSingleton<SocialManager>.Instance.PlayerAlias();
	}
	
	protected override SocialPlatform GetSocialPlatform()
	{
		return SocialPlatform.offline;
	}
	
	public override void SubmitScore(LeaderboardType leaderboardType, string id, int score, string meta = null)
	{
		// Zero and negative scores are dropped without touching the cache or storage.
		if (score > 0)
		{
			if (UpdateLocalScore(leaderboardType, score, meta))
			{
				Save();
			}
		}
	}
	
	public override void SubmitScore(List<Score> scores)
	{
		foreach (Score score in scores)
		{
			SubmitScore(score.Type, score.ID, score.Value, score.Meta);
		}
	}
	
	private void Save()
	{
		if (_scoresCache != null)
		{
			Hashtable data = new Hashtable();
			foreach (KeyValuePair<LeaderboardType, List<LeaderboardScore>> entry in _scoresCache)
			{
				List<LeaderboardScore> scores = entry.Value;
				Hashtable best = new Hashtable();
				// Only index 0 of each list is saved, and leaderboards with empty lists are left
				// out of the JSON.
				if (scores.Count > 0)
				{
					best["score"] = scores[0]._value;
					best["bikeID"] = scores[0]._bikeID;
					data[entry.Key.ToString()] = best;
				}
			}
			Preference.SetString("LocalLeaderboards", data.toJson());
			Preference.Save(false);
		}
	}
	
	public override void CacheScores()
	{
		// Loading runs only into a non-null, empty cache, so once any score has been cached, later
		// event-driven calls do nothing.
		if (_scoresCache != null && _scoresCache.Count == 0)
		{
			string json = Preference.GetString("LocalLeaderboards", "{}");
			Hashtable data = json.hashtableFromJson();
			string playerId = PlayerId();
			// Facebook wins over Game Center, which wins over offline; a player logged into both
			// is tagged facebook.
			SocialPlatform platform = (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook)
				? SocialPlatform.facebook
				: (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.gameCenter) ? SocialPlatform.gameCenter : SocialPlatform.offline));
			if (!string.IsNullOrEmpty(playerId))
			{
				Action<LeaderboardType> loadSaved = delegate(LeaderboardType leaderboardType)
				{
					Hashtable saved = data.ExtractHashtable(leaderboardType.ToString(), new Hashtable());
					long score = saved.ExtractLong("score", 0L);
					string bikeId = saved.ExtractString("bikeID");
					// A missing leaderboard key yields an empty table and score 0, so nothing is
					// cached for it.
					if (score > 0)
					{
						List<LeaderboardScore> scores = new List<LeaderboardScore>();
						scores.Add(new LeaderboardScore("txt_otherYou".Localize(), playerId, score, platform, bikeId));
						OnRetrieveScores(leaderboardType, scores);
					}
				};
				loadSaved(LeaderboardType.longestDistance);
				loadSaved(LeaderboardType.best1kTime);
				loadSaved(LeaderboardType.best2kTime);
				loadSaved(LeaderboardType.best5kTime);
				loadSaved(LeaderboardType.mostBucksPickedUpSingleRun);
			}
		}
	}

	private void OnRetrieveScores(LeaderboardType type, List<LeaderboardScore> scores)
	{
		// Replaces any list already cached for this leaderboard.
		_scoresCache[type] = scores;
		OnScoreDownloaded(type);
	}

	public override void RegisterRetrieveScores()
	{
	}

	public override void UnregisterRetrieveScores()
	{
	}
}
