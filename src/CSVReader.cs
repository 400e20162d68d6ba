using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits CSV text into grid[column, row], one row per line. Quoted fields may hold commas and
/// doubled quotes. The grid has one row more than the text has lines, and cells with no field
/// are empty.
/// </summary>
public class CSVReader {

	public static string[,] SplitCsvGrid(string csvText) {
		string[] lines = csvText.Replace("\r", string.Empty).Split('\n');

		List<List<string>> rows = new List<List<string>>();
		int width = 0;
		foreach (string line in lines) {
			List<string> row = SplitCsvLine(line);
			if (row.Count > width) {
				width = row.Count;
			}
			rows.Add(row);
		}

		string[,] grid = new string[width, rows.Count + 1];
		for (int y = 0; y < rows.Count + 1; y++) {
			for (int x = 0; x < width; x++) {
				grid[x, y] = (y < rows.Count && x < rows[y].Count) ? rows[y][x] : string.Empty;
			}
		}
		return grid;
	}

	static List<string> SplitCsvLine(string line) {
		List<string> fields = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;

		for (int i = 0; i < line.Length; i++) {
			char c = line[i];
			if (quoted) {
				if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') {
					field.Append('"');
					i++;
				} else if (c == '"') {
					quoted = false;
				} else {
					field.Append(c);
				}
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',') {
				fields.Add(field.ToString());
				field.Length = 0;
			} else {
				field.Append(c);
			}
		}
		fields.Add(field.ToString());
		return fields;
	}
}
