/*
 * Parses an enum name, ignoring case, falling back to a default.
 */
using System;

public static class EnumUtil {

	public static T Parse<T>(string value, T defaultValue) where T : struct {
		T result;
		return Enum.TryParse(value, true, out result) ? result : defaultValue;
	}
}
