/*
 * An int preference under one key. Get converts any stored value with Convert.ToInt32 and returns
 * the default when the key is absent.
 */
using System;

public class PersistentInt {

	private string _key;
	private int _default;

	public PersistentInt(string key, int defaultValue) {
		_key = key;
		_default = defaultValue;
	}

	public int Get() {
		object value = Preference.Data()[_key];
		return value != null ? Convert.ToInt32(value) : _default;
	}

	public void Set(int value) {
		Preference.Data()[_key] = value;
	}
}
