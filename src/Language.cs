/// <summary>
/// Game languages, named by their two-letter codes: English and French.
/// </summary>
public enum Language {
	en,
	fr
}
