// Stand-in for the game's server, its multiplayer part: the players' credentials, the matchups with
// both players' turns, and the turns' replay data. The game's BackendManager and BackendMatchupManager
// call it, and so does whoever plays another player (the example, a test); it answers from what it
// holds, a matchup as the JSON its player reads.
using System.Collections;
using System.Collections.Generic;

public static partial class GameServer {

	public class Turn {
		public int Score, Xp, Stars, RetryCount, CrashDistance;
		public string ReplayUrl = string.Empty;
		public bool Finalized;
	}

	public class Side {
		public string Rid;
		public Hashtable Profile = new Hashtable();
		public int Wins, Losses;
		public Turn Turn = new Turn();
		public Turn PreviousTurn;
		// False while a finished round waits to be seen by this player.
		public bool ResultSeen = true;
	}

	public class Matchup {
		public int Id, Seed;
		public string GameMode;
		public Side[] Sides = new Side[2];
	}

	public static Dictionary<string, string[]> Players = new Dictionary<string, string[]>();
	public static List<Matchup> Matchups = new List<Matchup>();
	public static Dictionary<string, string> Replays = new Dictionary<string, string>();

	/// <summary>
	/// Registers a new player id with its password, or checks a known one's; the name is kept for
	/// the other players to see.
	/// </summary>
	public static bool SignIn(string rid, string pwd, string name) {
		if (!Players.ContainsKey(rid)) {
			Players[rid] = new[] { pwd, name };
		}
		if (Players[rid][0] != pwd) {
			return false;
		}
		Players[rid][1] = name;
		return true;
	}

	/// <summary>
	/// A new matchup whose other player is the next one asking for its matchups.
	/// </summary>
	public static string RandomMatchup(string rid, string pwd) {
		if (!IsSignedIn(rid, pwd)) {
			return null;
		}
		Matchup m = new Matchup { Id = Matchups.Count + 1, Seed = new System.Random(Matchups.Count + 1).Next(), GameMode = "multiplayerRandom" };
		m.Sides[0] = new Side { Rid = rid };
		Matchups.Add(m);
		return Data(m, 0).toJson();
	}

	/// <summary>
	/// The player's matchups; a random matchup whose first turn is in and that waits for an opponent
	/// is given this player first.
	/// </summary>
	public static string GetMatchups(string rid, string pwd) {
		if (!IsSignedIn(rid, pwd)) {
			return null;
		}
		ArrayList list = new ArrayList();
		foreach (Matchup m in Matchups) {
			if (m.Sides[1] == null && m.Sides[0].Rid != rid && m.Sides[0].Turn.Finalized) {
				m.Sides[1] = new Side { Rid = rid };
			}
			int side = SideOf(m, rid);
			if (side >= 0) {
				list.Add(Data(m, side));
			}
		}
		Hashtable answer = new Hashtable();
		answer["Matchups"] = list;
		return answer.toJson();
	}

	/// <summary>
	/// The matchup as its player sees it. Answering shows the player the finished round's result,
	/// so it counts as seen from then on.
	/// </summary>
	public static string GetMatchup(string rid, string pwd, int id) {
		Matchup m = Find(rid, pwd, id);
		if (m == null) {
			return null;
		}
		string json = Data(m, SideOf(m, rid)).toJson();
		m.Sides[SideOf(m, rid)].ResultSeen = true;
		return json;
	}

	/// <summary>
	/// Records the player's run as its turn of the current round, replacing a turn not yet
	/// finalized; the replay is kept under a new URL.
	/// </summary>
	public static string SetTurn(string rid, string pwd, int id, int score, int xp, int stars, int retryCount, int crashDistance, string replayJson, Hashtable profile) {
		Matchup m = Find(rid, pwd, id);
		if (m == null || m.Sides[SideOf(m, rid)].Turn.Finalized) {
			return null;
		}
		Side side = m.Sides[SideOf(m, rid)];
		string url = string.Empty;
		if (replayJson != null) {
			url = "replays/" + (Replays.Count + 1);
			Replays[url] = replayJson;
		}
		side.Turn = new Turn { Score = score, Xp = xp, Stars = stars, RetryCount = retryCount, CrashDistance = crashDistance, ReplayUrl = url };
		side.Profile = profile;
		return Data(m, SideOf(m, rid)).toJson();
	}

	/// <summary>
	/// Closes the player's turn. The second turn in ends the round: the better score counts a win
	/// and the other a loss (a draw neither), and the other player has the result to see.
	/// </summary>
	public static string FinalizeTurn(string rid, string pwd, int id) {
		Matchup m = Find(rid, pwd, id);
		if (m == null) {
			return null;
		}
		int s = SideOf(m, rid);
		m.Sides[s].Turn.Finalized = true;
		Side other = m.Sides[1 - s];
		if (other != null && other.Turn.Finalized) {
			Side winner = (m.Sides[s].Turn.Score > other.Turn.Score) ? m.Sides[s] : other;
			if (m.Sides[s].Turn.Score != other.Turn.Score) {
				winner.Wins++;
				m.Sides[(winner == other) ? s : 1 - s].Losses++;
			}
			other.ResultSeen = false;
		}
		return Data(m, s).toJson();
	}

	/// <summary>
	/// Starts a new round of a finished matchup on a new seed; the round just finished stays the
	/// other player's result to see until it is seen.
	/// </summary>
	public static string Rematch(string rid, string pwd, int id) {
		Matchup m = Find(rid, pwd, id);
		if (m == null || m.Sides[1] == null || !m.Sides[0].Turn.Finalized || !m.Sides[1].Turn.Finalized) {
			return null;
		}
		foreach (Side side in m.Sides) {
			side.PreviousTurn = side.Turn;
			side.Turn = new Turn();
		}
		m.Seed = new System.Random(m.Seed).Next();
		m.GameMode = "multiplayerRematch";
		return Data(m, SideOf(m, rid)).toJson();
	}

	public static string GetReplay(string url) {
		string json;
		return Replays.TryGetValue(url, out json) ? json : null;
	}

	/// <summary>
	/// Plays another player's client through the calls above: signs in as name and sends and
	/// finalizes its turn, in its matchup waiting for it or else in a new random one. Returns the
	/// matchup's id.
	/// </summary>
	public static int PlayOpponentTurn(string name, int score, string replayJson) {
		SignIn(name, name, name);
		Matchup m = Matchups.Find(x => SideOf(x, name) >= 0 && !x.Sides[SideOf(x, name)].Turn.Finalized);
		int id = (m != null) ? m.Id : RandomMatchup(name, name).hashtableFromJson().ExtractInt("Id", 0);
		SetTurn(name, name, id, score, 0, 0, 0, score, replayJson, new Hashtable());
		FinalizeTurn(name, name, id);
		return id;
	}

	private static bool IsSignedIn(string rid, string pwd) {
		return rid != null && Players.ContainsKey(rid) && Players[rid][0] == pwd;
	}

	private static Matchup Find(string rid, string pwd, int id) {
		Matchup m = IsSignedIn(rid, pwd) ? Matchups.Find(x => x.Id == id) : null;
		return (m != null && SideOf(m, rid) >= 0) ? m : null;
	}

	private static int SideOf(Matchup m, string rid) {
		return (m.Sides[0].Rid == rid) ? 0 : (m.Sides[1] != null && m.Sides[1].Rid == rid) ? 1 : -1;
	}

	/// <summary>
	/// The matchup seen from one side. The turns shown are a finished round's result when the match is
	/// over, or when the round before a rematch waits to be seen (then that round's turns).
	/// </summary>
	private static Hashtable Data(Matchup m, int s) {
		Side player = m.Sides[s];
		Side opponent = m.Sides[1 - s];
		bool over = player.Turn.Finalized && opponent != null && opponent.Turn.Finalized;
		bool previous = !player.ResultSeen && !over && player.PreviousTurn != null;
		Hashtable data = new Hashtable();
		data["Id"] = m.Id;
		data["Seed"] = m.Seed;
		data["GameMode"] = m.GameMode;
		data["State"] = over ? "OVER" : "ACTIVE";
		data["IsPreviousResult"] = over || previous;
		data["IsPreviousResultSeen"] = player.ResultSeen;
		data["Player"] = SideData(player, previous);
		if (opponent != null) {
			data["Opponent"] = SideData(opponent, previous);
		}
		return data;
	}

	private static Hashtable SideData(Side side, bool previous) {
		Turn turn = previous ? side.PreviousTurn : side.Turn;
		Hashtable t = new Hashtable();
		t["Score"] = turn.Score;
		t["Xp"] = turn.Xp;
		t["Stars"] = turn.Stars;
		t["RetryCount"] = turn.RetryCount;
		t["CrashDistance"] = turn.CrashDistance;
		t["ReplayUrl"] = turn.ReplayUrl;
		t["Finalized"] = turn.Finalized;
		Hashtable data = new Hashtable();
		data["Name"] = Players[side.Rid][1];
		data["Profile"] = side.Profile;
		data["TotalWins"] = side.Wins;
		data["TotalLosses"] = side.Losses;
		data["Turn"] = t;
		return data;
	}
}
