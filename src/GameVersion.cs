/// <summary>
/// Holds the game's version as one compile-time string constant.
/// </summary>
public static class GameVersion {

	public const string VERSION = "1.0.0";
}
