/*
 * Converts between JSON text and Hashtable, ArrayList and primitive values with System.Text.Json:
 * parsing walks a JsonDocument into Hashtables, ArrayLists, strings, doubles, bools and nulls, and
 * toJson writes such a tree back recursively into one StringBuilder.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJsonExtensions {

	/// <summary>
	/// Relaxed escaping leaves non-ASCII text and characters like &lt; &gt; &amp; as they are;
	/// quotes, backslashes and control characters are still escaped.
	/// </summary>
	private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static Hashtable hashtableFromJson(this string json) {
		// Null for empty or malformed text, or when the root is not an object, e.g. "[1]".
		return Parse(json) as Hashtable;
	}

	public static ArrayList arrayListFromJson(this string json) {
		return Parse(json) as ArrayList;
	}

	public static string toJson(this Hashtable table) {
		var builder = new StringBuilder();
		Write(table, builder);
		return builder.ToString();
	}

	private static object Parse(string json) {
		if (string.IsNullOrEmpty(json)) {
			return null;
		}
		try {
			using (JsonDocument document = JsonDocument.Parse(json)) {
				return FromElement(document.RootElement);
			}
		} catch (JsonException) {
			return null;
		}
	}

	private static object FromElement(JsonElement element) {
		switch (element.ValueKind) {
		case JsonValueKind.Object:
			var table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject()) {
				// A repeated key keeps its last value.
				table[property.Name] = FromElement(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			var list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray()) {
				list.Add(FromElement(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			// Every number becomes a double: 3 reads as 3.0, and integers past 2^53 lose
			// precision.
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}

	private static void Write(object value, StringBuilder builder) {
		if (value == null) {
			builder.Append("null");
		} else if (value is string) {
			builder.Append(JsonSerializer.Serialize((string)value, _options));
		} else if (value is bool) {
			builder.Append((bool)value ? "true" : "false");
		} else if (value is IDictionary) {
			builder.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in (IDictionary)value) {
				if (!first) builder.Append(',');
				first = false;
				builder.Append(JsonSerializer.Serialize(entry.Key.ToString(), _options)).Append(':');
				Write(entry.Value, builder);
			}
			builder.Append('}');
		} else if (value is IEnumerable) {
			builder.Append('[');
			bool first = true;
			foreach (object item in (IEnumerable)value) {
				if (!first) builder.Append(',');
				first = false;
				Write(item, builder);
			}
			builder.Append(']');
		} else if (value is float || value is double) {
			// R with the invariant culture gives a dot decimal separator and a value that parses
			// back the same.
			builder.Append(((IFormattable)value).ToString("R", CultureInfo.InvariantCulture));
		} else if (value is int || value is long || value is short || value is byte || value is uint || value is ulong || value is decimal) {
			builder.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		} else {
			// Other values, such as enums or chars, are written as their ToString in quotes.
			builder.Append(JsonSerializer.Serialize(value.ToString(), _options));
		}
	}
}
