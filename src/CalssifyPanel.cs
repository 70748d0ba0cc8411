/*
 * Each genre button stores its number and its name from typeTexts, has the stage panel load its
 * data, and then switches to that panel. Back returns home.
 */
using UnityEngine;

// Genre pick: genre n (1 to 3) shows its stages.
public class CalssifyPanel : Panel {
	public string[] typeTexts;

	[HideInInspector]
	public int type;
	[HideInInspector]
	public string typeText;

	public void ButtonType_Click(int type) {
		this.type = type;
		typeText = typeTexts[type - 1];
		UI.stagePanel.LoadData();
		UI.HideAllPanel();
		UI.stagePanel.Show();
		AudioManager.PlaySound("click");
	}

	// 返回主界面
	public void ButtonBack_Click() {
		UI.HideAllPanel();
		UI.homePanel.Show();
		AudioManager.PlaySound("click");
	}
}
