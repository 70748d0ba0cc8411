using System.Linq;
using UnityEngine;

public class StageRow {
	public int Id, Genre;
}

public class StoreRow {
	public int Id;
	public string Name;
}

// The plain text tables in Resources/Table: a line of column names, then a row a line, tab-separated.
public class TableManager {
	static string[][] Read(string name) {
		string text = (Resources.Load("Table/" + name, typeof(TextAsset)) as TextAsset).text;
		return text.Trim().Split('\n').Skip(1).Select(l => l.Trim().Split('\t')).ToArray();
	}

	// Each table is read once, on first use.
	public static class StageTable {
		static StageRow[] rows = Read("Stage").Select(c => new StageRow { Id = int.Parse(c[0]), Genre = int.Parse(c[1]) }).ToArray();

		public static StageRow[] GetRows() {
			return rows;
		}
	}

	public static class StoreTable {
		static StoreRow[] rows = Read("Store").Select(c => new StoreRow { Id = int.Parse(c[0]), Name = c[1] }).ToArray();

		public static StoreRow GetRow(int id) {
			return rows.First(r => r.Id == id);
		}
	}
}
