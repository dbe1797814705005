/// <summary>
/// A string preference under one key, read with a default and written through Preference's string
/// calls.
/// </summary>
public class PersistentString {

	private string _key;
	private string _default;

	public PersistentString(string key, string defaultValue) {
		_key = key;
		_default = defaultValue;
	}

	public string Get() {
		return Preference.GetString(_key, _default);
	}

	public void Set(string value) {
		Preference.SetString(_key, value);
	}
}
