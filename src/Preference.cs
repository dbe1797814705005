/*
 * All preferences live in one Hashtable, stored as JSON under a single PlayerPrefs key. It is
 * loaded on the first Data call and written back whole by Save or OverwriteData.
 */
using System.Collections;
using UnityEngine;

public static class Preference {

	private const string KEY = "Preference";

	private static Hashtable _data;

	public static Hashtable Data() {
		if (_data == null) {
			// If the stored JSON does not parse into a hashtable, an empty table is used.
			_data = PlayerPrefs.GetString(KEY, "{}").hashtableFromJson() ?? new Hashtable();
		}
		return _data;
	}

	public static string GetString(string key, string defaultValue) {
		// A stored value that is not a string reads as the default.
		return Data()[key] as string ?? defaultValue;
	}

	public static void SetString(string key, string value) {
		Data()[key] = value;
	}

	public static void Save(bool pause = false) {
		SystemEvents.OnBeforePreferenceSaveEvent(pause);
		Write();
	}

	public static void OverwriteData(Hashtable data) {
		_data = data;
		Write();
	}

	private static void Write() {
		PlayerPrefs.SetString(KEY, Data().toJson());
		PlayerPrefs.Save();
	}
}
