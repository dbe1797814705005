using System.Collections;

/// <summary>
/// A player's turn: the run's figures, whether it was sent for good, and the replay, whose data is
/// fetched from ReplayUrl apart.
/// </summary>
public class MatchupTurn {

	public MatchupTurn(Hashtable data) {
		Score = data.ExtractInt("Score", 0);
		Xp = data.ExtractInt("Xp", 0);
		Stars = data.ExtractInt("Stars", 0);
		RetryCount = data.ExtractInt("RetryCount", 0);
		CrashDistance = data.ExtractInt("CrashDistance", 0);
		ReplayUrl = data.ExtractString("ReplayUrl", string.Empty);
		Finalized = true.Equals(data["Finalized"]);
	}

	public int Score { get; private set; }
	public int Xp { get; private set; }
	public int Stars { get; private set; }
	public int RetryCount { get; private set; }
	public int CrashDistance { get; private set; }
	public string ReplayUrl { get; private set; }
	public bool Finalized { get; private set; }
	public string ReplayData { get; private set; }

	public void SetReplayDataFromReplayUrl(string replayData) {
		ReplayData = replayData;
	}
}
