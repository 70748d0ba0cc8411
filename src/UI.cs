/*
 * On Awake, finds each panel under this object, including inactive ones, and keeps them in statics
 * that other scripts reach through UI. It then loads the saved user data, hides every panel and
 * shows only home. Any later screen change goes through HideAllPanel followed by one panel's Show.
 */
using UnityEngine;

// The start: sits on the canvas that holds every panel.
public class UI : MonoBehaviour {
	public static HomePanel homePanel;
	public static CalssifyPanel calssifyPanel;
	public static StagePanel stagePanel;
	public static GamePanel gamePanel;
	public static PausePanel pausePanel;
	public static GuidePanel guidePanel;
	public static MessagePanel messagePanel;
	public static StorePanel storePanel;
	public static FailPanel failPanel;

	void Awake() {
		homePanel = GetComponentInChildren<HomePanel>(true);
		calssifyPanel = GetComponentInChildren<CalssifyPanel>(true);
		stagePanel = GetComponentInChildren<StagePanel>(true);
		gamePanel = GetComponentInChildren<GamePanel>(true);
		pausePanel = GetComponentInChildren<PausePanel>(true);
		guidePanel = GetComponentInChildren<GuidePanel>(true);
		messagePanel = GetComponentInChildren<MessagePanel>(true);
		storePanel = GetComponentInChildren<StorePanel>(true);
		failPanel = GetComponentInChildren<FailPanel>(true);

		Game.LoadUserData();
		HideAllPanel();
		homePanel.Show();
	}

	public static void HideAllPanel() {
		// Hide is virtual, so each panel's own override runs here, not just the base deactivation.
		Panel[] panels = { homePanel, calssifyPanel, stagePanel, gamePanel, pausePanel, guidePanel, messagePanel, storePanel, failPanel };
		foreach (Panel p in panels) {
			p.Hide();
		}
	}
}
