/// <summary>
/// Kinds of run the game can load.
/// </summary>
public enum GameMode {
	single,
	frenzy,
	multiplayerRandom,
	multiplayerRematch,
	slammingTutorial
}
