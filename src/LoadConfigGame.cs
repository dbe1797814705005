using System;

/// <summary>
/// The game scene, set up by the manager of its game mode with its bike (or match) and continuation.
/// </summary>
public class LoadConfigGame : LoadConfig {

	public LoadConfigGame(Bike bike, GameMode gameMode, Action continuation) : base("Game") {
		Bike = bike;
		GameMode = gameMode;
		Continuation = continuation;
	}

	public LoadConfigGame(MultiplayerMatch match) : this(match.Bike, match.GameMode, null) {
		Match = match;
	}

	public Bike Bike { get; private set; }

	public GameMode GameMode { get; private set; }

	public Action Continuation { get; private set; }

	public object Match { get; private set; }
}
