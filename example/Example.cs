// The example: it does Unity's part for the scripts in src/. It runs as Android, builds each scene
// in code, steps its frames and plays a player's commands from standard input into it.
using System;
using System.Globalization;
using UnityEngine;

public static class Example
{
	public static void Main(string[] args)
	{
		// The level comes from the first argument and defaults to 1; a non-numeric argument makes
		// int.Parse throw before anything is registered.
		Start(args.Length > 0 ? int.Parse(args[0]) : 1);
		string line;
		// Reading stops on the quitting flag, at the end of input, or on a line that is exactly
		// "quit"; every other line, blank ones included, goes to Do.
		while (!Application.quitting && (line = Console.ReadLine()) != null && line != "quit")
			Do(line);
	}

	/// <summary>Registers the scenes and loads the loading screen for that level.</summary>
	public static void Start(int level)
	{
		// The platform is set before any scene is built, so scripts that read it during setup
		// already see Android.
		Application.platform = RuntimePlatform.Android;
		Register(MS_Constant.LoadingScreen, Loading);
		for (int i = 1; i <= 9; i++)
			Register("Level" + i, Level);
		// The menu scene builds nothing, so loading it only prints its name.
		Register(MS_Constant.Menu, () => { });
		// The level is stored before the loading screen is loaded.
		MenuPage.currentLevel = level;
		Host.Load(MS_Constant.LoadingScreen);
	}

	static void Register(string name, Action build)
	{
		// Assigning through the indexer replaces any earlier builder under the same name; the
		// wrapper prints the scene name before building it.
		Host.scenes[name] = () => {
			Console.WriteLine("scene " + name);
			build();
		};
	}

	public static void Do(string line)
	{
		// Empty entries are dropped, so runs of spaces act as one separator; the second and third
		// words are looked up as object names, and a missing name gives null.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var a = words.Length > 1 ? GameObject.Find(words[1]) : null;
		var b = words.Length > 2 ? GameObject.Find(words[2]) : null;
		// A blank line becomes "", which falls to the default case and prints "unknown command".
		switch (words.Length > 0 ? words[0] : "") {
			case "wait":
				// The invariant culture makes "0.5" parse the same in every locale; "wait" with no
				// number throws because words[1] is missing.
				Host.Step(double.Parse(words[1], CultureInfo.InvariantCulture));
				return;
			case "back":
				// Escape is held for exactly one frame and then released, so only scripts polling
				// during that frame see it.
				Input.held.Add(KeyCode.Escape);
				Host.Frame();
				Input.held.Remove(KeyCode.Escape);
				return;
			case "show":
				Show();
				return;
			case "press":
			case "release":
				// Break leaves the switch and reaches the "not active" message; every successful
				// case returns before it.
				if (a == null)
					break;
				// "press" sends true and "release" sends false.
				a.SendMessage("OnPress", words[0] == "press");
				return;
			case "click":
				if (a == null)
					break;
				a.SendMessage("OnClick");
				return;
			case "touch":
				if (a == null || b == null)
					break;
				// Each object receives the other's collider, so both sides react as in a two-way
				// trigger contact.
				a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
				b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
				return;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
		}
		Console.WriteLine("not active in the scene: " + line);
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (var o in Host.objects) {
			// An object whose parent is inactive is also skipped, since activeInHierarchy accounts
			// for parents.
			if (!o.activeInHierarchy)
				continue;
			var label = o.GetComponent<UILabel>();
			var texture = o.GetComponent<UITexture>();
			var audio = o.GetComponent<AudioSource>();
			Console.WriteLine("  " + o.name + (label != null ? " \"" + label.text + "\"" : "")
				+ (texture != null && texture.mainTexture != null ? " texture " + texture.mainTexture.name : "")
				+ (audio != null ? (audio.enabled ? " audio on" : " audio off") : ""));
		}
		// The car line appears only in scenes that built a "car", that is the level scenes.
		var car = GameObject.Find("car");
		if (car != null)
			Console.WriteLine("car at " + car.transform.position + " rotation " + car.transform.localEulerAngles);
		Console.WriteLine("timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
		foreach (var key in PlayerPrefs.keys)
			Console.WriteLine("  " + key.Key + " = " + key.Value);
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}

	static UILabel Label(string name, GameObject parent) { return Make(name, parent).AddComponent<UILabel>(); }

	/// <summary>Silent until a script switches it on.</summary>
	static GameObject Sound(string name)
	{
		var o = Make(name);
		// The AudioSource starts disabled, so show reports "audio off".
		o.AddComponent<AudioSource>().enabled = false;
		return o;
	}

	static GameObject Body(string name, string tag = "Untagged")
	{
		var o = Make(name, null, true, tag);
		o.AddComponent<Collider>();
		return o;
	}

	static void Loading()
	{
		var loading = Make("loading").AddComponent<loadingScript>();
		loading.per = Make("per").AddComponent<UITexture>();
		loading.perLabel = Label("perLabel", null);
		// Each slot gets a named texture, for example three slots give loading1, loading2 and
		// loading3.
		for (int i = 0; i < loading.perText.Length; i++)
			loading.perText[i] = new Texture2D { name = "loading" + (i + 1) };
		Make("AdmobVNTISObject").AddComponent<AdmobVNTIS>();
		Make("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
	}

	/// <summary>One layout for Level1 to Level9.</summary>
	static void Level()
	{
		var game = Make("game").AddComponent<NewBehaviourScript1>();
		var main = game.mainScreenPanel = Make("mainScreenPanel");
		game.timer = Label("timer", main);
		game.level = Label("level", main);
		game.pauseBtn = Make("PauseBtn", main);
		// Play starts inactive while Pause is active.
		game.PlayBtn = Make("PlayBtn", main, false);
		game.restes = Make("reset", main);
		game.soundoffBtn = Make("SoundOff", main);
		game.soundonBtn = Make("SoundOn", main);
		game.moreGamesBtn_MainMenu = Make("MoreGBtn", main);
		foreach (var button in new[] { "speed", "back", "up", "down" })
			Make(button, main).AddComponent<ButtonOnPress>();

		// The finish and crash panels start inactive, which hides everything under them from show.
		var finish = game.finishPanel = Make("finishPanel", null, false);
		game.lvltxt = Label("lvltxt", finish);
		game.NextBtn = Make("nextBtn", finish);
		game.ReloadBtn_LevelFinish = Make("reloadBtn", finish);
		game.MainMenuBtn_LevelFinish = Make("mainmenuBtn", finish);
		game.moreGamesBtn_LevelFinish = Make("MoreGBtn", finish);

		var crash = game.crashPanel = Make("crashPanel", null, false);
		game.score = Label("score", crash);
		game.hscore = Label("hscore", crash);
		game.ReloadBtn = Make("reloadBtn", crash);
		game.MainMenuBtn_CrashPanel = Make("mainmenuBtn", crash);
		game.moreGamesBtn_CrashPanel = Make("MoreGBtn", crash);

		game.musicBg = Sound("musicBg");
		game.gameOver = Sound("gameOver");
		game.levelComp = Sound("levelComp");

		var car = game.car = Body("car", "Player");
		// The car starts at (0, 1, 0), and lastPoint copies that position.
		car.transform.position = new Vector3(0, 1, 0);
		car.AddComponent<MS_ObjectCollider>().g_explosion = Make("explosion", null, false);
		game.lastPoint = Make("lastPoint");
		game.lastPoint.transform.position = car.transform.position;

		Body("finish").AddComponent<FinishLineDetect>();
		var fall = Body("fallZone").AddComponent<MS_ResetFallObjects>();
		fall.lastPoint = game.lastPoint;
		fall.car = car;
		Body("sensor").AddComponent<ResetsCar>().car = car;
		Body("ground", "ground");
		// The obstacle sits 30 units along z from the origin, ahead of the car's start.
		Body("obstacle", "Obstacle").transform.position = new Vector3(0, 0, 30);

		var exit = Make("exit").AddComponent<ExitApp>();
		// The exit popup starts inactive, and its three buttons are built under it.
		exit.exitPop = Make("exitPop", null, false);
		exit.yesBtn = Make("yesBtn", exit.exitPop);
		exit.noBtn = Make("noBtn", exit.exitPop);
		exit.exitMainMenuBtn = Make("exitMainMenuBtn", exit.exitPop);
		Make("AdmobMIRETRAObject").AddComponent<AdmobMIRETRA>();
	}
}
