/*
 * Plays the example's scenes through text commands, one test per job, and checks what the scripts
 * leave in PlayerPrefs, in static fields and on named objects. Begin clears the statics that
 * outlive a test and routes the console into a log, so the stubs' printed ad calls can be
 * asserted. A wait of 11 s gets past the loading screen, which lets the level in at about 10.2 s.
 * GameObject.Find skips inactive objects, so a null result means hidden or gone.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of ../shared/jobs.md, each played through the example's scenes and commands. The
/// jobs share static state, so the tests stay in this one class, which xunit runs one at a time.
/// </summary>
public class JobTests
{
	readonly StringWriter log = new StringWriter();

	/// <summary>Clears the shared state and starts the example at that level's loading screen.</summary>
	void Begin(int level)
	{
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.quitting = false;
		Application.openedURL = null;
		Example.Start(level);
	}

	static void Play(params string[] lines)
	{
		foreach (var line in lines)
			Example.Do(line);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	/// <summary>Puts the car there upside down, as the physics would.</summary>
	static Transform Tip(Vector3 position)
	{
		var car = Find("car").transform;
		car.position = position;
		car.rotation = Quaternion.Euler(0, 0, 180);
		return car;
	}

	[Fact]
	public void TouchButtonsPublishWhileHeld()
	{
		Begin(1);
		// These are set before the loading screen, so the check after the wait shows the statics
		// back at false and 0 once the level plays.
		ButtonOnPress.pressed = true;
		ButtonOnPress.speed = -1;
		Play("wait 11");
		Assert.Equal((false, 0f), (ButtonOnPress.pressed, ButtonOnPress.speed));
		var keys = new[] { "speed", "back", "up", "down" };
		Play(keys.Select(k => "press " + k).Append("wait 0.1").ToArray());
		Assert.Equal(new[] { true, true, true, true }, new[] { ButtonOnPress.pressed, ButtonOnPress.pressed2, ButtonOnPress.pressed3, ButtonOnPress.pressed4 });
		// While held, speed and down publish -1 and back and up publish 1, yet every key's
		// PlayerPrefs float reads 1 and its Pressed int 1.
		Assert.Equal(new[] { -1f, 1, 1, -1 }, new[] { ButtonOnPress.speed, ButtonOnPress.breaks, ButtonOnPress.up, ButtonOnPress.down });
		Assert.All(keys, k => Assert.Equal((1f, 1), (PlayerPrefs.GetFloat(k), PlayerPrefs.GetInt(k + "Pressed"))));
		Play(keys.Select(k => "release " + k).Append("wait 0.1").ToArray());
		Assert.Equal(new[] { false, false, false, false }, new[] { ButtonOnPress.pressed, ButtonOnPress.pressed2, ButtonOnPress.pressed3, ButtonOnPress.pressed4 });
		Assert.Equal(new[] { 0f, 0, 0, 0 }, new[] { ButtonOnPress.speed, ButtonOnPress.breaks, ButtonOnPress.up, ButtonOnPress.down });
		Assert.All(keys, k => Assert.Equal((0f, 0), (PlayerPrefs.GetFloat(k), PlayerPrefs.GetInt(k + "Pressed"))));

		Find("speed").SendMessage("nosActive");
		Assert.Contains(Host.routines, r => r.name == "timeIEnum");
		Find("speed").SendMessage("nosDeActive");
		Assert.DoesNotContain(Host.routines, r => r.name == "timeIEnum");
	}

	[Fact]
	public void LevelCountsDownFromItsNumberAndEndsAtZero()
	{
		Begin(2);
		// Level 2's count runs down one a second: 51 at 11 s, 50 at 12 s and 0 at 62 s.
		Play("wait 11");
		Assert.Equal(("Level2", "Level 2", "51"), (Application.loadedLevelName, Text("level"), Text("timer")));
		Assert.Contains("AdmobMIRETRA: banner shown", log.ToString());
		// PlayerPrefs were cleared, so snd reads 0 and the level starts muted with the SoundOff
		// button showing.
		Assert.Equal(0, AudioListener.volume);
		Assert.NotNull(Find("SoundOff"));
		Assert.Null(Find("SoundOn"));
		Play("wait 1");
		Assert.Equal("50", Text("timer"));
		Play("wait 50");
		Assert.Equal("0", Text("timer"));
		Play("wait 0.2");
		Assert.NotNull(Find("crashPanel"));
		Assert.Null(Find("mainScreenPanel"));
		Assert.Null(Find("car"));
	}

	[Fact]
	public void FinishCompletesAnEarlierLevel()
	{
		Begin(2);
		// starData holds one pipe-separated field a level; finishing level 2 turns its second
		// field from 1 to 2 and leaves the others.
		PlayerPrefs.SetString("starData", "3|1|3|2|||||");
		Play("wait 11", "touch finish ground");
		Assert.Equal(2, PlayerPrefs.GetInt("comp"));
		Play("touch car finish", "wait 0.02");
		Assert.Null(Find("mainScreenPanel"));
		Assert.Equal("Level 2 Completed", Text("lvltxt"));
		Assert.NotNull(Find("nextBtn"));
		Assert.Null(Find("reloadBtn"));
		Assert.DoesNotContain(Host.routines, r => r.name == "timerCount");
		// With no best stored, the time left, 51, becomes hscore, and level and levelones move on
		// to 3.
		Assert.Equal(51, PlayerPrefs.GetFloat("hscore"));
		Assert.Equal("3|2|3|2|||||", PlayerPrefs.GetString("starData"));
		Assert.Equal((3, 3), (PlayerPrefs.GetInt("level"), PlayerPrefs.GetInt("levelones")));
	}

	[Fact]
	public void FinishAtTheLastLevelEndsTheGame()
	{
		Begin(9);
		// A stored best of 70 is kept, and with no starData only the ninth field becomes 2.
		PlayerPrefs.SetFloat("hscore", 70);
		Play("wait 11", "touch car finish", "wait 0.02");
		Assert.Equal("GameFinish\nTap More Games", Text("lvltxt"));
		Assert.Null(Find("nextBtn"));
		Assert.NotNull(Find("reloadBtn"));
		Assert.Equal(70, PlayerPrefs.GetFloat("hscore"));
		Assert.Equal("||||||||2", PlayerPrefs.GetString("starData"));
	}

	[Fact]
	public void CrashShowsTheTimesAndStopsTime()
	{
		Begin(3);
		PlayerPrefs.SetFloat("hscore", 40);
		Play("wait 11");
		// A crash is signalled through the crash key; one frame later the panel shows level 3's
		// time, 52, against the stored best of 40, and time stands still.
		PlayerPrefs.SetInt("crash", 1);
		Play("wait 0.02");
		Assert.NotNull(Find("crashPanel"));
		Assert.Null(Find("mainScreenPanel"));
		Assert.Equal(("Your Time       52", "Best Time   40"), (Text("score"), Text("hscore")));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseStopsTheCountdownAndMutesOnlyWhenSoundIsOn()
	{
		Begin(1);
		PlayerPrefs.SetInt("snd", 1);
		// With timeScale at 0 the host's game clock stops, so nothing waiting on seconds falls due
		// and the timer stays at 50 through 3 s of frames.
		Play("wait 11", "click PauseBtn", "wait 3");
		Assert.Equal((0f, 0f, "50"), (Time.timeScale, AudioListener.volume, Text("timer")));
		Assert.Null(Find("PauseBtn"));
		Play("click PlayBtn");
		Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
		Assert.Null(Find("PlayBtn"));
		Play("click SoundOn", "click PauseBtn", "click PlayBtn");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void SoundButtonsSwitchTheListenerAndMusicFollowsItsKey()
	{
		Begin(1);
		PlayerPrefs.SetInt("snd", 1);
		Play("wait 11");
		Assert.Equal(1, AudioListener.volume);
		Assert.Null(Find("SoundOff"));
		Play("click SoundOn");
		Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("snd")));
		Play("click SoundOff");
		Assert.Equal((1f, 1), (AudioListener.volume, PlayerPrefs.GetInt("snd")));
		var music = Find("musicBg").GetComponent<AudioSource>();
		Assert.False(music.enabled);
		PlayerPrefs.SetInt("music", 1);
		Play("wait 0.02");
		Assert.True(music.enabled);
	}

	[Fact]
	public void NextReloadAndMenuLeaveTheLevel()
	{
		// Sets boost first to show that each leaving button clears it and puts timeScale back to
		// 1; one more frame lets the requested scene load.
		void Leave(string button, string scene)
		{
			PlayerPrefs.SetInt("boost", 1);
			Play("click " + button);
			Assert.Equal((0, 1f), (PlayerPrefs.GetInt("boost"), Time.timeScale));
			Play("wait 0.02");
			Assert.Equal(scene, Application.loadedLevelName);
		}
		Begin(2);
		Play("wait 11", "touch car finish", "wait 0.02");
		Leave("nextBtn", "LoadingScreen");
		Assert.Equal((3, 3), (MenuPage.currentLevel, PlayerPrefs.GetInt("currentLevel")));
		Play("wait 11");
		Assert.Equal("Level3", Application.loadedLevelName);
		PlayerPrefs.SetInt("crash", 1);
		Play("wait 0.02");
		Leave("reloadBtn", "LoadingScreen");
		Play("wait 11");
		Assert.Equal("Level3", Application.loadedLevelName);
		PlayerPrefs.SetInt("crash", 1);
		Play("wait 0.02");
		Leave("mainmenuBtn", "menu page");
	}

	[Fact]
	public void ResetButtonPutsTheCarAtTheLastPoint()
	{
		Begin(1);
		Play("wait 11");
		var car = Tip(new Vector3(5, 2, 40));
		Play("click reset");
		Assert.Equal(Find("lastPoint").transform.position, car.position);
	}

	[Fact]
	public void MoreGamesOpensThePublishersStorePage()
	{
		Begin(1);
		Play("wait 11", "click MoreGBtn");
		Assert.StartsWith("market://search?q=pub:", Application.openedURL);
	}

	[Fact]
	public void BackKeyOpensTheQuitDialog()
	{
		Begin(1);
		// Back shows exitPop and No hides it; Yes only raises Application.quitting here, so the
		// main-menu button can still be clicked and loads the menu page.
		Play("wait 11", "back");
		Assert.NotNull(Find("exitPop"));
		Play("click noBtn");
		Assert.Null(Find("exitPop"));
		Play("back", "click yesBtn");
		Assert.True(Application.quitting);
		Play("click exitMainMenuBtn", "wait 0.02");
		Assert.Equal("menu page", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenShowsProgressThenLetsTheLevelIn()
	{
		Begin(4);
		var loading = Find("loading").GetComponent<loadingScript>();
		var per = Find("per").GetComponent<UITexture>();
		// At 1.1 s the screen reads 10% with the first texture and at 10 s 50% with the fifth, so
		// in both checks the index is one less than the tens of the percentage; the level loads
		// 0.2 s later.
		Play("wait 1.1");
		Assert.Equal("10%", Text("perLabel"));
		Assert.Same(loading.perText[0], per.mainTexture);
		Play("wait 8.9");
		Assert.Equal(("LoadingScreen", "50%"), (Application.loadedLevelName, Text("perLabel")));
		Assert.Same(loading.perText[4], per.mainTexture);
		Assert.Contains("AdmobVNTIS_Interstitial: interstitial shown", log.ToString());
		Play("wait 0.2");
		Assert.Equal("Level4", Application.loadedLevelName);
		Begin(5);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Play("wait 10.2");
		Assert.Equal("Level5", Application.loadedLevelName);
	}

	[Fact]
	public void ObstacleHitIsSwitchedOffAndExplodes()
	{
		Begin(1);
		// Touching the ground neither removes it nor spawns an explosion; the obstacle is switched
		// off, so Find misses it, and the clone named explosion(Clone) sits at its place.
		Play("wait 11", "touch car ground");
		Assert.NotNull(Find("ground"));
		Assert.Null(Find("explosion(Clone)"));
		var place = Find("obstacle").transform.position;
		Play("touch car obstacle");
		Assert.Null(Find("obstacle"));
		Assert.Equal(place, Find("explosion(Clone)").transform.position);
	}

	[Fact]
	public void FallingCarGoesBackToTheLastPoint()
	{
		Begin(1);
		Play("wait 11");
		var car = Tip(new Vector3(3, -20, 8));
		Play("touch fallZone ground");
		Assert.Equal(new Vector3(3, -20, 8), car.position);
		Play("touch car fallZone");
		Assert.Equal(Find("lastPoint").transform.position, car.position);
		Assert.Equal(new Vector3(0.000000099912f, -0.0000005835709f, 4.28019571f), car.localEulerAngles);
	}

	[Fact]
	public void RoofSensorOnTheGroundRightsTheCar()
	{
		Begin(1);
		Play("wait 11");
		var car = Tip(new Vector3(3, 0.5f, 8));
		Find("sensor").transform.position = new Vector3(4, 1, 8);
		// The roof sensor does nothing on an obstacle; on the ground the car goes 0.5 above the
		// sensor, from (4, 1, 8) to (4, 1.5, 8), and is set upright.
		Play("touch sensor obstacle");
		Assert.Equal(new Vector3(3, 0.5f, 8), car.position);
		Play("touch sensor ground");
		Assert.Equal(new Vector3(4, 1.5f, 8), car.position);
		Assert.Equal(new Vector3(0, 0, 0), car.localEulerAngles);
	}
}
