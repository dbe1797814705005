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
				Hashtable t = new Hashtable();
				if (scores.Count > 0)
				{
					t["score"] = scores[0]._value;
					t["bikeID"] = scores[0]._bikeID;
					data[entry.Key.ToString()] = t;
				}
			}
			Preference.SetString("LocalLeaderboards", data.toJson());
			Preference.Save(false);
		}
	}
	
	public override void CacheScores()
	{
		if (_scoresCache != null && _scoresCache.Count == 0)
		{
			string json = Preference.GetString("LocalLeaderboards", "{}");
			Hashtable data = json.hashtableFromJson();
			string playerId = PlayerId();
			SocialPlatform platform = (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.facebook)
				? SocialPlatform.facebook
				: (AutoSingleton<SocialManager>.Instance.IsLoggedIn(SocialPlatform.gameCenter) ? SocialPlatform.gameCenter : SocialPlatform.offline));
			if (!string.IsNullOrEmpty(playerId))
			{
				Action<LeaderboardType> now = delegate(LeaderboardType leaderboardType)
				{
					Hashtable value = data.ExtractHashtable(leaderboardType.ToString(), new Hashtable());
					long score = value.ExtractLong("score", 0L);
					string bikeId = value.ExtractString("bikeID");
					if (score > 0)
					{
						List<LeaderboardScore> list = new List<LeaderboardScore>();
						list.Add(new LeaderboardScore("txt_otherYou".Localize(), playerId, score, platform, bikeId));
						OnRetrieveScores(leaderboardType, list);
					}
				};
				now(LeaderboardType.longestDistance);
				now(LeaderboardType.best1kTime);
				now(LeaderboardType.best2kTime);
				now(LeaderboardType.best5kTime);
				now(LeaderboardType.mostBucksPickedUpSingleRun);
			}
		}
	}

	private void OnRetrieveScores(LeaderboardType type, List<LeaderboardScore> scores)
	{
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
