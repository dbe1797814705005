using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// A table of text: the first line names the columns, each further non-blank line is a row.
/// Missing cells read as empty text and as 0.
/// </summary>
public class CSVData {

	private Dictionary<string, int> _columns;
	private List<string[]> _rows;

	public CSVData(string text, char separator) {
		_columns = new Dictionary<string, int>();
		_rows = new List<string[]>();
		string[] lines = text.Replace("\r", string.Empty).Split('\n');
		string[] header = lines[0].Split(separator);
		for (int i = 0; i < header.Length; i++) {
			_columns[header[i].Trim()] = i;
		}
		for (int i = 1; i < lines.Length; i++) {
			if (lines[i].Trim() != string.Empty) {
				_rows.Add(lines[i].Split(separator));
			}
		}
	}

	public int Count {
		get { return _rows.Count; }
	}

	public string GetString(int row, string column) {
		int index;
		string[] cells = _rows[row];
		if (_columns.TryGetValue(column, out index) && index < cells.Length) {
			return cells[index].Trim();
		}
		return string.Empty;
	}

	public int GetInt(int row, string column) {
		string cell = GetString(row, column);
		return cell == string.Empty ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
	}

	public float GetFloat(int row, string column) {
		string cell = GetString(row, column);
		return cell == string.Empty ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
	}
}
