using System;
using System.Collections.Generic;

[Serializable]
public class UserData {
	public int coins;
	public int stageId = 1;
	public int bikeId = 1;
	// Stars won on each stage, stage 1 first.
	public List<int> stars = new List<int>();

	public int StageStar(int id) {
		return id > 0 && id <= stars.Count ? stars[id - 1] : 0;
	}

	public int TotalStar {
		get {
			int total = 0;
			foreach (int s in stars) {
				total += s;
			}
			return total;
		}
	}

	// 通过上一关后解锁: a stage opens once the stage before it has a star.
	public bool IsStageLocked(int id) {
		return id > 1 && StageStar(id - 1) == 0;
	}
}
