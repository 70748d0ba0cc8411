using UnityEngine;
using UnityEngine.UI;

public class StorePanel : Panel {
	public Text totalCoins;
	public GameObject topUp;

	// The stage whose HUD opened the store; 0 when it was opened from home.
	private int stageId;

	public void Show(int stageId) {
		this.stageId = stageId;
		Show();
		topUp.SetActive(false);
		totalCoins.text = Game.userData.coins.ToString();
	}

	public void ButtonShowTopUp_Click() {
		topUp.SetActive(true);
	}

	// 返回
	public void ButtonBack_Click() {
		// HideAllPanel gives back the time that HomePanel froze when it opened the store.
		UI.HideAllPanel();
		if (stageId == 0) {
			UI.homePanel.Show();
		} else {
			Game.LoadStage(stageId);
			UI.gamePanel.HideContent();
			UI.gamePanel.Show();
		}
		AudioManager.PlaySound("click");
	}
}
