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

	public static class StageTable {
		public static StageRow[] GetRows() {
			return Read("Stage").Select(c => new StageRow { Id = int.Parse(c[0]), Genre = int.Parse(c[1]) }).ToArray();
		}
	}

	public static class StoreTable {
		public static StoreRow GetRow(int id) {
			return Read("Store").Select(c => new StoreRow { Id = int.Parse(c[0]), Name = c[1] }).First(r => r.Id == id);
		}
	}
}
