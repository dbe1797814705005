/// <summary>
/// One leaderboard entry: the player's alias, id, score, platform and bike ID.
/// </summary>
public class LeaderboardScore {
	public string _alias;
	public string _id;
	public long _value;
	public SocialPlatform _platform;
	public string _bikeID;

	public LeaderboardScore(string alias, string id, long score, SocialPlatform platform, string bikeID) {
		_alias = alias;
		_id = id;
		_value = score;
		_platform = platform;
		_bikeID = bikeID;
	}
}
