/// <summary>
/// The player's level and the total XP that placed them there.
/// </summary>
public class Level {

	private int _xp;

	public Level(int value, int xp) {
		Value = value;
		_xp = xp;
	}

	public int Value { get; private set; }

	public int GetXP() {
		return _xp;
	}
}
