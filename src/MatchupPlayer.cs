using System.Collections;

/// <summary>
/// One side of a matchup: who (no User while no opponent has joined), the profile sent with the
/// turn (bike and skins), the tallies of the rounds won and lost, and the turn.
/// </summary>
public class MatchupPlayer {

	public MatchupPlayer(Hashtable data) {
		User = data.ContainsKey("Name") ? new User(data.ExtractString("Name")) : null;
		Profile = data.ExtractHashtable("Profile", new Hashtable());
		TotalWins = data.ExtractInt("TotalWins", 0);
		TotalLosses = data.ExtractInt("TotalLosses", 0);
		Turn = new MatchupTurn(data.ExtractHashtable("Turn", new Hashtable()));
	}

	public User User { get; private set; }
	public Hashtable Profile { get; private set; }
	public int TotalWins { get; private set; }
	public int TotalLosses { get; private set; }
	public MatchupTurn Turn { get; private set; }
}
