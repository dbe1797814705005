/*
 * Keeps a name's first words, collapsing runs of spaces; null or empty names return unchanged.
 */
using System;

public static class StringUtil {

	public static string TruncName(string name, int words) {
		if (string.IsNullOrEmpty(name)) {
			return name;
		}
		string[] parts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		return string.Join(" ", parts, 0, Math.Min(words, parts.Length));
	}
}
