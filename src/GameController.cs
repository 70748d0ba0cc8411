using UnityEngine;

// The race: the HUD writes its input flags; while it runs, the race time shows in the HUD.
public class GameController : MonoBehaviour {
	public bool IsSpeedUp, IsSpeedDown, IsTurnLeft, IsTurnRight;
	public bool isRunning;
	private float raceTime;

	public void StartRace() {
		raceTime = 0;
		isRunning = true;
	}

	void Update() {
		if (isRunning) {
			raceTime += Time.deltaTime;
			UI.gamePanel.SetTimer(raceTime);
		}
	}
}
