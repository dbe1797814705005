/// <summary>
/// One score to submit: its leaderboard, an id, the value and optional meta text, as taken by
/// ScoreProvider.SubmitScore(List&lt;Score&gt;).
/// </summary>
public class Score {
	public LeaderboardType Type { get; set; }
	public string ID { get; set; }
	public int Value { get; set; }
	public string Meta { get; set; }
}
