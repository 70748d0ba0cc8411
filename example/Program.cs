// Plays the host's part: builds the objects that the game's scene holds, wires the Inspector fields
// and buttons, then runs frames while it reads a user's taps, one command a line.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program {
	static void Main() {
		// SDK.QuiteGame ends in Application.Quit, which in this build only raises quitting, so
		// exiting the process here lets a quit button end the run.
		Application.quitting += () => Environment.Exit(0);
		Build();
		Console.WriteLine("commands: click PATH, down PATH, up PATH, touch Y, wait S, show");
		// Reads until end of input, when ReadLine gives null. A blank line becomes the empty
		// command.
		for (string line; (line = Console.ReadLine()) != null;) {
			try {
				Do(line);
			} catch (FormatException) {
				Console.WriteLine("not a number: " + line);
			}
		}
	}

	public static void Do(string line) {
		// Splits at the first space only, so the argument keeps any later spaces: "click A/B C"
		// gives the path "A/B C".
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1] : "";
		switch (w[0]) {
			case "click": Send<IPointerClickHandler>(arg, h => h.OnPointerClick(new PointerEventData())); break;
			case "down": Send<IPointerDownHandler>(arg, h => h.OnPointerDown(new PointerEventData())); break;
			case "up": Send<IPointerUpHandler>(arg, h => h.OnPointerUp(new PointerEventData())); break;
			case "touch":
				// The touch lasts exactly one frame at x 0 and the given y. It is then cleared, so
				// the next frame sees no touch.
				Input.touches = new[] { new Touch { position = new Vector2(0, float.Parse(arg)) } };
				PlayerLoop.Frame();
				Input.touches = new Touch[0];
				break;
			// Runs seconds / 0.02 frames, rounded: "wait 1.1" is 55 frames, and "wait 0.01"
			// (exactly 0.5) rounds half to even, to 0 frames.
			case "wait": PlayerLoop.Run(float.Parse(arg)); break;
			case "show": Show(GameObject.Find("Canvas").transform, ""); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	// A tap or press on a shown object, its path under the canvas, then the frame it happens in.
	static void Send<T>(string path, Action<T> handle) {
		// Find returns null for a path that is missing or lies under any inactive object, so a
		// hidden button cannot be tapped.
		GameObject g = GameObject.Find("Canvas/" + path);
		if (g == null) {
			Console.WriteLine("not shown: " + path);
			return;
		}
		// Every handler of that type on the object gets the event, and then one frame runs. A
		// missing object runs no frame.
		Array.ForEach(g.GetComponents<T>(), handle);
		PlayerLoop.Frame();
	}

	// Each shown object's path under the canvas with what it shows.
	static void Show(Transform t, string path) {
		// Checking activeSelf is enough, because an inactive object returns before its children
		// are visited.
		if (!t.gameObject.activeSelf) return;
		string s = path == "" ? t.name : path;
		Text text = t.GetComponent<Text>();
		Image image = t.GetComponent<Image>();
		Selectable button = t.GetComponent<Selectable>();
		Toggle toggle = t.GetComponent<Toggle>();
		// Only the x scale is shown, to two places. A scale of 1.2 prints as "scale 1.20", and
		// anything that rounds to 1.00 is left out.
		string scale = t.localScale.x.ToString("0.00");
		if (text && text.enabled) s += " \"" + text.text + "\"";
		if (image && image.enabled) s += " [" + (image.sprite ? image.sprite.name : "image") + "]";
		if (button && (!button.enabled || !button.interactable)) s += " (disabled)";
		if (toggle) s += toggle.isOn ? " (on)" : " (off)";
		if (scale != "1.00") s += " scale " + scale;
		foreach (AudioSource a in t.GetComponents<AudioSource>()) {
			if (a.isPlaying) s += " playing " + a.clip.name + (a.mute ? " (muted)" : "");
		}
		Console.WriteLine(s);
		for (int i = 0; i < t.childCount; i++) {
			// Child paths leave out the canvas name, so they match the paths that click, down and
			// up take: HomePanel, then HomePanel/ButtonStart.
			Show(t.GetChild(i), (path == "" ? "" : path + "/") + t.GetChild(i).name);
		}
	}

	// A fresh scene, as the game's scene holds it, after its first frame.
	public static void Build() {
		// Clearing first drops any earlier scene with its tweens, coroutines and a zeroed time
		// scale, because tests build a scene again each time.
		PlayerLoop.Clear();
		Transform c = new GameObject("Canvas").transform;
		// Component order sets Awake order: AudioManager creates its two sources, music first,
		// before UI's Awake runs.
		c.gameObject.AddComponent<AudioManager>();
		c.gameObject.AddComponent<UI>();

		HomePanel h = Add<HomePanel>(c, "HomePanel");
		h.totalCoins = Add<Text>(h, "totalCoins");
		h.signBut = Click(h, "ButtonSign", h.ButtonSign_Click).transform;
		h.signView = Add(h, "signView", false);
		h.hint = Add(h, "hint", false);
		h.tips = Add(h, "tips", false);
		Add<Button>(h, "ButtonTips");
		Click(h, "ButtonStart", h.ButtonStart_Click);
		Click(h, "ButtonStore", h.ButtonStore_Click);
		Click(h, "ButtonOther", h.ButtonOther_Click);
		Click(h, "ButtonQuit", h.Quit);
		Add<Toggle>(h, "ToggleSound").onValueChanged.AddListener(h.ToggleSound_Changed);

		CalssifyPanel k = Add<CalssifyPanel>(c, "CalssifyPanel");
		k.typeTexts = new[] { "城市", "山地", "沙漠" };
		for (int i = 1; i <= 3; i++) {
			// Each pass needs its own copy, because the for variable is shared by all the lambdas;
			// without it, every button would pass 4.
			int type = i;
			Click(k, "ButtonType" + i, () => k.ButtonType_Click(type));
		}
		Click(k, "ButtonBack", k.ButtonBack_Click);

		StagePanel s = Add<StagePanel>(c, "StagePanel");
		s.textStar = Add<Text>(s, "textStar");
		s.star = Add<Text>(s, "star");
		Click(s, "ButtonBack", s.ButtonBack_Click);
		ScrollView v = Add<ScrollView>(s, "Scroll");
		v.content = s.contentTFM = (RectTransform)Add(v, "Content").transform;
		s.page = Add<StagePage>(s.contentTFM, "Page");
		s.page.cells = new StageCell[8];
		for (int i = 0; i < 8; i++) {
			StageCell e = s.page.cells[i] = Add<StageCell>(s.page, "Cell" + (i + 1));
			e.textId = Add<Text>(e, "textId");
			e.imageLock = Add<Image>(e, "lock");
			e.stars = new[] { Add<Image>(e, "star1"), Add<Image>(e, "star2"), Add<Image>(e, "star3") };
		}

		GamePanel g = Add<GamePanel>(c, "GamePanel");
		// The race object is a separate root created after Canvas. Its Update therefore runs after
		// every canvas behaviour in a frame, and it does not depend on the game panel being shown.
		g.game = new GameObject("Game").AddComponent<GameController>();
		Transform content = Add(g, "Content").transform;
		GameObject timer = Add(content, "ImageTimer");
		g.textTimer = Add<Text>(timer, "textTimer");
		Add<Text>(timer, "stageText");
		GameObject bike = Add(content, "titlestore");
		Add<Image>(bike, "bikeimage");
		Add<Text>(bike, "bikename");
		g.objTips = Add(content, "tips");
		g.look = Click(content, "look", g.ButtonLook_Click).gameObject;
		g.lookback = Add(content, "lookback");
		g.storeBtn = Click(content, "ButtonStore", g.ButtonStore_Click).gameObject;
		Click(content, "ButtonPause", g.ButtonPause_Click);
		Click(content, "ButtonRestart", g.ButtonRestart_Click);
		g.buttonSpeedUp = Add<LongPressButton>(content, "ButtonSpeedUp");
		g.buttonSpeedDown = Add<LongPressButton>(content, "ButtonSpeedDown");
		g.buttonLeft = Add<LongPressButton>(content, "ButtonLeft");
		g.buttonRight = Add<LongPressButton>(content, "ButtonRight");

		PausePanel p = Add<PausePanel>(c, "PausePanel");
		Click(p, "ButtonContinue", p.ButtonContinue_Click);
		Click(p, "ButtonHome", p.ButtonHome_Click);
		Click(p, "ButtonRestart", p.ButtonRestart_Click);
		Click(p, "ButtonStore", p.ButtonStore_Click);

		GuidePanel d = Add<GuidePanel>(c, "GuidePanel");
		d.buttonOK = Add<Button>(d, "ButtonOK");
		Guide1 one = Add<Guide1>(d, "guide1");
		one.obj1 = Add(one, "image1").transform;
		one.obj2 = Add(one, "image2", false).transform;
		one.gameObject.AddComponent<Button>().onClick.AddListener(one.Button_OnClick);
		for (int i = 2; i <= 6; i++) {
			Add(d, "guide" + i, false);
		}
		// Guides 2 to 6 start inactive. guide4 and guide6 are fetched back by name afterwards.
		d.guide4 = d.transform.Find("guide4").gameObject;
		d.guide6 = d.transform.Find("guide6").gameObject;
		d.hintText3 = Add<Text>(d.guide4, "hintText");

		MessagePanel m = Add<MessagePanel>(c, "MessagePanel");
		Add(m, "Image", false);
		m.storelockobj = Add(m, "storelock", false);
		m.adlockobj = Add(m, "adlock", false);
		Click(m, "ButtonClose", m.CloseButton);
		Click(m, "ButtonAd", m.AdButton);

		StorePanel o = Add<StorePanel>(c, "StorePanel");
		o.totalCoins = Add<Text>(o, "totalCoins");
		o.topUp = Add(o, "TopUp", false);
		Click(o, "ButtonTopUp", o.ButtonShowTopUp_Click);
		Click(o, "ButtonBack", o.ButtonBack_Click);

		Add<FailPanel>(c, "FailPanel");
		// Nothing has awoken before this frame, so UI's Awake finds every panel already wired. It
		// then loads the user data, hides all panels and shows home.
		PlayerLoop.Frame();
	}

	/// <summary>
	/// The parent must be a GameObject or a Component; anything else fails the cast.
	/// </summary>
	static GameObject Add(object parent, string name, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.SetParent((parent as GameObject ?? ((Component)parent).gameObject).transform);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(object parent, string name) where T : Component, new() {
		return Add(parent, name).AddComponent<T>();
	}

	static Button Click(object parent, string name, UnityAction onClick) {
		Button b = Add<Button>(parent, name);
		b.onClick.AddListener(onClick);
		return b;
	}
}
