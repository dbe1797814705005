/*
 * Loads the tab-separated KeyValues table into string pairs and converts them on request through
 * Get. ParseConfig fills a new dictionary and swaps it in only after every row is read. A
 * duplicate key therefore throws from Add and leaves the earlier values in place.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class KeyValuesDatabase : BackedDatabase {

	private Dictionary<string, string> _values = new Dictionary<string, string>();

	public KeyValuesDatabase() {}

	#region implemented abstract members of BackedDatabase
	public override string GetConfigName() {
		return "KeyValues";
	}
	protected override void ParseConfig(string config) {
		var values = new Dictionary<string, string>();
		CSVData data = new CSVData(config, '\t');

		for (int index = 0; index < data.Count; index++) {
			string key = data.GetString(index, "Key");

			if (key != string.Empty) {
				values.Add(key, data.GetString(index, "Value"));
			}
		}
		_values = values;
	}
	#endregion implemented abstract members of BackedDatabase

	/// <summary>
	/// The default stands for a key the table lacks. A bool reads "1" or "true" as true.
	/// </summary>
	public T Get<T>(string key, T defaultValue) {
		string value;
		if (!_values.TryGetValue(key, out value)) {
			return defaultValue;
		}
		if (typeof(T) == typeof(bool)) {
			// Any other text, including "0" or "yes", reads as false.
			return (T)(object)(value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase));
		}
		// The invariant culture makes "0.12" convert to 0.12f on any locale. Text that cannot
		// convert throws rather than returning the default.
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
}
