/*
 * Loads the English column of the Strings table keyed by Key and answers localization lookups,
 * echoing the key back when it has no entry.
 */
using System.Collections.Generic;

public class StringsDatabase : BackedDatabase {

	private Dictionary<string, string> _strings = new Dictionary<string, string>();

	public StringsDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "Strings";
	}
	protected override void ParseConfig(string config) {
		// The map is built locally and swapped in at the end, so a parse that throws on a
		// duplicate key leaves the previous strings in use.
		var strings = new Dictionary<string, string>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string key = data.GetString(index, "Key");

			if (key != string.Empty) {
				strings.Add(key, data.GetString(index, "en"));
			}
		}
		_strings = strings;
	}
	#endregion implemented abstract members of BackedDatabase

	/// <summary>
	/// A key the table lacks is its own text.
	/// </summary>
	public string GetString(string key) {
		string text;
		return _strings.TryGetValue(key, out text) ? text : key;
	}
}
