/// <summary>
/// Lets a key string localize itself through StringsDatabase, optionally filling string.Format
/// placeholders with args.
/// </summary>
public static class StringLocalizationExtension {

	public static string Localize(this string key) {
		return Database.StringsDB.GetString(key);
	}

	public static string Localize(this string key, params object[] args) {
		return string.Format(Localize(key), args);
	}
}
