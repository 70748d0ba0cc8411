using System.IO;
using DG.Tweening;
using UnityEngine;

public class Game {
	public static UserData userData;

	static string DataPath {
		get { return Path.Combine(Application.persistentDataPath, "userdata.json"); }
	}

	// A new user starts at stage 1 with bike 1 and no coins.
	public static void LoadUserData() {
		userData = File.Exists(DataPath) ? JsonUtility.FromJson<UserData>(File.ReadAllText(DataPath)) : new UserData();
	}

	public static void SaveUserData() {
		File.WriteAllText(DataPath, JsonUtility.ToJson(userData));
	}

	// 0 loads the current stage again. The caller shows the HUD; its content and controls follow
	// once the opening has played, and the first touch then starts the race.
	public static void LoadStage(int id) {
		ClearStage();
		if (id != 0) {
			userData.stageId = id;
		}
		GamePanel panel = UI.gamePanel;
		panel.onStart = panel.game.StartRace;
		DOVirtual.DelayedCall(1, () => {
			panel.ShowContent();
			panel.Init();
		});
	}

	public static void ClearStage() {
		UI.gamePanel.game.isRunning = false;
	}

	// Ends the map view that the HUD's look button opened.
	public void BackMap() {
		UI.gamePanel.lookback.SetActive(false);
		UI.gamePanel.isMapClosed = true;
	}
}
