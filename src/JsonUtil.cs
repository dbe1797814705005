/*
 * Extension methods that read typed values from a JSON-style Hashtable. Each one goes through
 * Extract, which returns null for a null table or an absent key and can log a warning. A null
 * result falls back to the caller's default. Numbers convert with the invariant culture.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public static class JsonUtil {

	public static string ExtractString(this Hashtable data, string key, string defaultValue = null, bool warnIfMissing = false) {
		object value = Extract(data, key, warnIfMissing);
		return value != null ? value.ToString() : defaultValue;
	}

	public static int ExtractInt(this Hashtable data, string key, int defaultValue, bool warnIfMissing = false) {
		object value = Extract(data, key, warnIfMissing);
		// Convert.ToInt32 rounds to even, so a stored 2.5 gives 2 and 3.5 gives 4. A non-numeric
		// string throws here, because only ToFloat catches conversion failures.
		return value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static long ExtractLong(this Hashtable data, string key, long defaultValue, bool warnIfMissing = false) {
		object value = Extract(data, key, warnIfMissing);
		return value != null ? Convert.ToInt64(value, CultureInfo.InvariantCulture) : defaultValue;
	}

	public static float ExtractFloat(this Hashtable data, string key, float defaultValue, bool warnIfMissing = false) {
		object value = Extract(data, key, warnIfMissing);
		return ToFloat(value, defaultValue);
	}

	public static Hashtable ExtractHashtable(this Hashtable data, string key, Hashtable defaultValue = null, bool warnIfMissing = false) {
		// A value that is present but is not a Hashtable also yields the default.
		return Extract(data, key, warnIfMissing) as Hashtable ?? defaultValue;
	}

	public static ArrayList ExtractArrayList(this Hashtable data, string key) {
		// Takes no default and logs no warning: a missing value or one that is not a list gives
		// null.
		return Extract(data, key, false) as ArrayList;
	}

	public static float ToFloat(object value, float defaultValue) {
		if (value == null) {
			return defaultValue;
		}
		// The string "1.5" gives 1.5f under any device locale, while "abc" lands in the catch and
		// returns the default.
		try {
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		} catch (Exception) {
			return defaultValue;
		}
	}

	private static object Extract(Hashtable data, string key, bool warnIfMissing) {
		object value = (data != null) ? data[key] : null;
		if (value == null && warnIfMissing) {
			Debug.LogWarning("JSON key missing: " + key);
		}
		return value;
	}
}
