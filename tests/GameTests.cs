/*
 * Each test gets its own saved data, rebuilds the scene, and asserts on which panels, objects and
 * texts are shown, often joined into one string by Seen. The scene, the user data, the time scale
 * and the quitting event are statics shared by every test, so the assembly attribute keeps the
 * tests from running in parallel.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene from a fresh start, as a user does; a bare path is a tap.
public class GameTests {
	const string H = "HomePanel/", U = "GamePanel/Content/", G = "GuidePanel/", Cell = "StagePanel/Scroll/Content/Page/Cell";
	const string Timer = U + "ImageTimer/textTimer", Pause = U + "ButtonPause";
	/// <summary>
	/// Enters stage 1 of genre 1. The final 1.1 s wait (55 frames) passes the 1 s delayed call in
	/// Game.LoadStage that shows the HUD content and runs its Init.
	/// </summary>
	static readonly string[] Stage1 = { H + "ButtonStart", "CalssifyPanel/ButtonType1", Cell + "1", "wait 1.1" };

	// A data folder of its own holding this saved user data, a fresh scene, then these lines.
	static void Start(string userData, params string[] lines) {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "userdata.json"), userData);
		Program.Build();
		Do(lines);
	}

	static void Do(params string[] lines) {
		// A line with a space is a command, and any other line becomes a click, so paths here must
		// contain no space.
		foreach (string l in lines) Program.Do(l.Contains(' ') ? l : "click " + l);
	}

	static bool Shown(string path) => GameObject.Find("Canvas/" + path) != null;
	static string Text(string path) => GameObject.Find("Canvas/" + path).GetComponent<Text>().text;
	/// <summary>
	/// GetComponentsInChildren skips inactive objects, so this lists the shown panels in canvas
	/// order, such as "StagePanel,MessagePanel".
	/// </summary>
	static string Panels() => string.Join(",", UI.homePanel.transform.parent.GetComponentsInChildren<Panel>().Select(p => p.name));
	static string Seen(params object[] values) => string.Join(" ", values);
	static float Sign() => UI.homePanel.signBut.localScale.x;

	[Fact]
	public void StartShowsHomeWithSavedCoinsAndPulsingSign() {
		Start("{\"coins\":25}", "wait 1");
		// After 1 s the sign's scale reads 1.2. After another second it is expected to round to
		// 0.8, since precision 1 compares both values at one decimal.
		Assert.Equal("HomePanel 25 1.2", Seen(Panels(), Text(H + "totalCoins"), Sign().ToString("0.0")));
		Do("wait 1");
		Assert.Equal(0.8f, Sign(), 1);
	}

	[Fact]
	public void HomeButtonsOpenTheirViewsAndStoreFreezesTime() {
		bool quit = false;
		Application.quitting += () => quit = true;
		Start("{}", H + "ButtonSign", H + "ButtonTips", H + "ButtonOther", H + "tips", H + "ToggleSound", H + "ButtonQuit", "wait 2");
		// The canvas's first AudioSource is the music source, because AudioManager adds it first,
		// so the sound toggle is expected to mute the music.
		Assert.Equal("True False False True True", Seen(Shown(H + "signView"), Shown(H + "tips"), Shown(H + "hint"), quit, UI.homePanel.transform.parent.GetComponent<AudioSource>().mute));
		Do(H + "ButtonStore");
		float sign = Sign();
		// An unchanged scale after 25 frames shows the tween is frozen, because the tween stub
		// advances only while the time scale is nonzero.
		Do("wait 0.5");
		Assert.Equal("StorePanel " + sign, Seen(Panels(), Sign()));
		Do("StorePanel/ButtonBack", "wait 0.5", H + "ButtonStart");
		Assert.NotEqual(sign, Sign());
		Assert.Equal("CalssifyPanel", Panels());
	}

	// Stages 9 and 10 open as stages 8 and 9 have stars; stage 11 stays locked as stage 10 has none.
	// Genre 3's stages 25 and 26 fill a second page.
	[Fact]
	public void StageListShowsGenreStagesStarsAndLocks() {
		// TotalStar sums all 26 entries: seven 1s, then 2 and 3, seven 0s, and ten 1s, which makes
		// 22.
		Start("{\"stars\":[1,1,1,1,1,1,1,2,3,0,0,0,0,0,0,0,1,1,1,1,1,1,1,1,1,1]}", H + "ButtonStart", "CalssifyPanel/ButtonType2");
		StageCell[] c = UI.stagePanel.page.cells;
		Assert.Equal("9 1 3 False False True", Seen(c[0].StageId, c[0].textId.text, c[0].Star, c[0].IsLocked, c[1].IsLocked, c[2].IsLocked));
		Assert.Equal("3 22", Seen(Text("StagePanel/star"), Text("StagePanel/textStar")));
		Do("StagePanel/ButtonBack");
		Assert.Equal("CalssifyPanel", Panels());
		Do("CalssifyPanel/ButtonType3");
		string genre3 = Text("StagePanel/star");
		Do("StagePanel/ButtonBack", "CalssifyPanel/ButtonType1");
		Assert.Equal("10 9", Seen(genre3, Text("StagePanel/star")));
	}

	[Fact]
	public void LockedCellShowsMessageAndOpenCellLoadsStage() {
		// A fresh user has no stars, so StageStar(1) is 0 and stage 2 is locked.
		Start("{}", H + "ButtonStart", "CalssifyPanel/ButtonType1", Cell + "2");
		Assert.Equal("StagePanel,MessagePanel", Panels());
		Do("MessagePanel/ButtonClose", Cell + "1");
		Assert.Equal("GamePanel", Panels());
	}

	// The bike shows after failures 3, 6..., not 4, for 8 s; stage 3's guide hides after 2.5 s.
	[Fact]
	public void OpeningShowsLabelStageThreeGuideAndBikeSuggestion() {
		Start("{\"stars\":[1,1]}", H + "ButtonStart", "CalssifyPanel/ButtonType1");
		// The failure count is set directly. A count of 3 is expected to show the bike suggestion,
		// and the 4 set later is expected not to.
		UI.failPanel.failNums = 3;
		Do(Cell + "3", "wait 1.1");
		Assert.Equal("城市-3 True True", Seen(Text(U + "ImageTimer/stageText"), Shown(G + "guide6"), Text(U + "titlestore/bikename") != ""));
		Do("wait 1.2");
		Assert.Equal("进入环形轨道，注意调整车身角度", Text(G + "guide4/hintText"));
		Do("wait 6");
		Assert.False(Shown("GuidePanel") || Shown(U + "titlestore"));
		UI.failPanel.failNums = 4;
		Do(U + "ButtonRestart", "wait 1.1");
		Assert.False(Shown(U + "titlestore"));
	}

	// Speed-up wins over speed-down and left over right; nothing is read before Init or under a guide.
	[Fact]
	public void HeldButtonsSetTheirFlags() {
		// The range drops the final wait, so the HUD's delayed Init has not run yet.
		Start("{}", Stage1[..3]);
		GameController r = UI.gamePanel.game;
		// The button is pressed directly, with no frame run. The 0.5 s that follows ends before
		// the 1 s Init, so the flag is expected to stay false.
		UI.gamePanel.buttonSpeedUp.OnPointerDown(null);
		Do("wait 0.5");
		Assert.False(r.IsSpeedUp);
		Do("wait 0.6", "down " + U + "ButtonSpeedDown", "down " + U + "ButtonLeft", "down " + U + "ButtonRight");
		Assert.Equal("True False True False", Seen(r.IsSpeedUp, r.IsSpeedDown, r.IsTurnLeft, r.IsTurnRight));
		Do("up " + U + "ButtonSpeedUp", "up " + U + "ButtonLeft");
		UI.guidePanel.Show();
		Do("up " + U + "ButtonSpeedDown");
		Assert.Equal("False True False True", Seen(r.IsSpeedUp, r.IsSpeedDown, r.IsTurnLeft, r.IsTurnRight));
	}

	// The top fifth, y 1536 and above, holds the header buttons.
	[Fact]
	public void TouchBelowTheTopFifthLeavesTheMapAndStartsTheRaceOnce() {
		Start("{}", Stage1);
		// 1536 is 1920 times 0.8, the lowest y in the top fifth, so this touch is expected to
		// leave the map open.
		Do(U + "look", "touch 1536");
		Assert.True(Shown(U + "lookback") && !UI.gamePanel.look.GetComponent<Button>().enabled);
		Do("touch 1535");
		Assert.False(Shown(U + "lookback") || Shown(U + "look") || Shown(U + "tips") || Shown(U + "ButtonStore") || Shown(U + "titlestore"));
		Do("wait 2", "touch 100");
		// The race time counts from the 1535 touch: its frame, 100 waited frames and the last
		// touch's frame make 102 frames of 0.02 s, or 2.04, so the second touch did not restart
		// it.
		Assert.Equal("True 2.04", Seen(UI.gamePanel.look.GetComponent<Button>().enabled, Text(Timer)));
	}

	[Fact]
	public void HudRestartsAndOpensStore() {
		Start("{\"coins\":7}", Stage1);
		Do("touch 100", U + "ButtonRestart", "wait 1.1");
		Assert.Equal("0.00", Text(Timer));
		Do(U + "ButtonStore");
		Assert.Equal("StorePanel 7", Seen(Panels(), Text("StorePanel/totalCoins")));
		Do("StorePanel/ButtonBack", "wait 1.1");
		Assert.True(Shown(U + "ImageTimer"));
	}

	[Fact]
	public void PauseFreezesTimeUntilContinueHomeRestartOrStore() {
		Start("{}", Stage1);
		Do("touch 100", Pause, "wait 1");
		string paused = Seen(Panels(), Text(Timer));
		Do("PausePanel/ButtonContinue", "wait 1");
		// Each tap runs a frame. The touch gives 0.02 and the pause frame adds nothing. Continue's
		// own frame plus 50 waited frames add 1.02, making 1.04.
		Assert.Equal("GamePanel,PausePanel 0.02 1.04", Seen(paused, Text(Timer)));
		Do(Pause, "PausePanel/ButtonHome");
		string home = Seen(Panels(), Time.timeScale);
		Do(Cell + "1", "wait 1.1", Pause, "PausePanel/ButtonRestart");
		string restart = Seen(Panels(), Time.timeScale);
		Do("wait 1.1", Pause, "PausePanel/ButtonStore");
		Assert.Equal("StagePanel 1 GamePanel 1 StorePanel 1", Seen(home, restart, Panels(), Time.timeScale));
	}

	[Fact]
	public void GuideOkWaitsTwoSecondsAndGuide1SwapsAndCloses() {
		Start("{}");
		UI.guidePanel.Show();
		Do("wait 0.1", G + "ButtonOK", "wait 0.4");
		Assert.True(Shown(G + "guide1/image2") && !Shown(G + "guide1/image1"));
		Do("wait 2", G + "ButtonOK");
		UI.guidePanel.guide4.SetActive(true);
		UI.guidePanel.HideAll();
		Assert.Equal("False False", Seen(Shown("GuidePanel"), UI.guidePanel.guide4.activeSelf));
		UI.guidePanel.Show();
		UI.guidePanel.transform.Find("guide1").gameObject.SetActive(true);
		// With time stopped, a tap still reaches guide1's Button, because clicks do not depend on
		// frame time.
		Time.timeScale = 0;
		Do(G + "guide1");
		Assert.Equal("False 1", Seen(Shown("GuidePanel"), Time.timeScale));
	}

	// A text that matches no case only shows the panel.
	[Fact]
	public void MessageAdGivesCoinsAndTopUpMessageOpensStoreTopUp() {
		Start("{\"coins\":5}");
		UI.messagePanel.Show("金币不足，可通过完成关卡获取");
		Assert.True(Shown("MessagePanel/adlock"));
		Do("MessagePanel/ButtonAd");
		// Reading the file back checks that the ad's coins were saved: 5 plus 30 gives 35.
		Game.LoadUserData();
		Assert.Equal("35 35 35", Seen(Text(H + "totalCoins"), UI.storePanel.totalCoins.text, Game.userData.coins));
		UI.messagePanel.Show("金币不足请充值");
		Assert.True(Shown("MessagePanel/Image") && UI.storePanel.topUp.activeSelf);
		Do("MessagePanel");
		Assert.False(Shown("MessagePanel"));
		UI.messagePanel.Show("其他");
		Assert.True(Shown("MessagePanel/Image") && !Shown("MessagePanel/adlock"));
	}
}
