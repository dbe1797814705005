using System.Collections;

public enum MatchupState {
	ACTIVE,
	OVER
}

/// <summary>
/// A matchup as the server shows it to the player: the round is over once both turns are in. Its
/// turns are then a result (IsPreviousResult), as are, after a rematch, those of the round before
/// while the player has not seen it.
/// </summary>
public class Matchup {

	public Matchup(Hashtable data) {
		State = EnumUtil.Parse(data.ExtractString("State"), MatchupState.ACTIVE);
		IsPreviousResult = true.Equals(data["IsPreviousResult"]);
		IsPreviousResultSeen = true.Equals(data["IsPreviousResultSeen"]);
		Player = new MatchupPlayer(data.ExtractHashtable("Player"));
		Opponent = new MatchupPlayer(data.ExtractHashtable("Opponent", new Hashtable()));
	}

	public MatchupState State { get; private set; }
	public bool IsPreviousResult { get; private set; }
	public bool IsPreviousResultSeen { get; private set; }
	public MatchupPlayer Player { get; private set; }
	public MatchupPlayer Opponent { get; private set; }
}
