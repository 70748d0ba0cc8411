/*
 * Pause menu. Show stops all audio and sets both time scales to 0, and Hide sets them back to 1.
 * Continue hides the menu and plays PaseOpeningClip.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class PausePanel : Panel {
    public string PaseOpeningClip = "movebgm";
    void Start() {
        SDK.CloseBannerAd();
    }

    // 游戏中心
    public void ButtonHome_Click() {
        Game.ClearStage();
        UI.HideAllPanel();
        UI.stagePanel.Show();
        AudioManager.PlaySound("click");
    }

    // 重新开始
    public void ButtonRestart_Click() {
        UI.gamePanel.HideContent();
        // Unlike GamePanel's restart, the stage is loaded here before the panels are hidden.
        Game.LoadStage(0);
        UI.HideAllPanel();
        UI.gamePanel.Show();
        AudioManager.PlaySound("click");
    }

    //商店
    public void ButtonStore_Click() {
        Game.ClearStage();
        UI.HideAllPanel();
        UI.storePanel.Show(Game.userData.stageId);
    }

	// 继续游戏
	public void ButtonContinue_Click () {
		// Hide runs first, so time is already running again when the music starts.
		Hide();
        AudioManager.PlaySound("click");
        AudioManager.PlayMusic(PaseOpeningClip,true);
    }

	public override void Show() {
        SDK.CloseBannerAd();
        AudioManager.StopSound();
        AudioManager.StopMusic();
        base.Show();


        Time.timeScale = 0;
        DOTween.timeScale = 0;
	}

	public override void Hide() {

		base.Hide();

		Time.timeScale = 1;
        DOTween.timeScale = 1;
    }
}
