/// <summary>
/// A player as other players see it.
/// </summary>
public class User {

	public string _displayName;

	public User(string displayName) {
		_displayName = displayName;
	}
}
