/*
 * Drives one level: Start clears shared state, restores the sound setting, binds the NGUI buttons
 * to OnButtonClk and starts a countdown. Other scripts signal the outcome through PlayerPrefs
 * rather than calls, and Update polls "comp" (set to 1 by FinishLineDetect) and "crash" each frame
 * to show the finish or crash panel. timerCount shows the crash panel when time runs out. The
 * static Reset clears the keys those scripts read, and the level-change buttons call it before
 * loading a scene.
 */
using UnityEngine;
using System.Collections;

public class NewBehaviourScript1 : MonoBehaviour {

	/// <summary>
	/// startTime keeps the starting 50 for scoring; timeLeft becomes the live countdown.
	/// </summary>
	float startTime,timeLeft=50.0f;
	
	bool Crash;
	bool TimeOver;
	public GameObject lastPoint;
	public GameObject car;
	public GameObject restes;
	public UILabel lvltxt;
	public UILabel timer;
	public UILabel level;
	public GameObject PlayBtn;
	public GameObject pauseBtn;
	public GameObject mainScreenPanel;
	public GameObject finishPanel;
	public GameObject crashPanel;
	/// <summary>
	/// These static counters outlive the scene, so Start and Reset zero them.
	/// </summary>
	public static int destruction=0;
	public static int Money;
	public static int wepons;
	public static int count;
	public GameObject ReloadBtn;
	public GameObject ReloadBtn_LevelFinish ;
	public GameObject NextBtn;
	public GameObject MainMenuBtn_LevelFinish;
	public GameObject MainMenuBtn_CrashPanel;
	public GameObject moreGamesBtn_MainMenu;
	public GameObject moreGamesBtn_LevelFinish;
	public GameObject moreGamesBtn_CrashPanel;
	public GameObject musicBg;
	public GameObject gameOver;
	public GameObject levelComp;
	public UILabel score,hscore;
	public GameObject soundoffBtn;
	public GameObject soundonBtn;
	/// <summary>
	/// levelEnded works as a latch: once it is 1, the finish, crash and timeout handlers never run
	/// again in this scene.
	/// </summary>
	int levelEnded=0;

	AdmobMIRETRA _admobAdsAndroid;

	// Use this for initialization
	void Start ()
	{
		Money=0;
		wepons=0;
		destruction=0;
		levelEnded=0;
		// Reset clears "comp" to 0; the later SetInt of 2 still keeps Update's finish block off,
		// since it only checks for 1.
		Reset ();


		if (PlayerPrefs.GetInt ("snd") == 0) {
			AudioListener.volume=0;
			soundonBtn.SetActive(false);
			soundoffBtn.SetActive(true);
		} else {
			AudioListener.volume=1;
			soundonBtn.SetActive(true);
			soundoffBtn.SetActive(false);
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			_admobAdsAndroid=(AdmobMIRETRA)GameObject.Find("AdmobMIRETRAObject").GetComponent("AdmobMIRETRA");
			_admobAdsAndroid.showBanner();
			
		}
		PlayerPrefs.SetString ("wepon", "bullets");
		PlayerPrefs.SetInt ("cameraposCount",2);
		PlayerPrefs.SetInt ("camera", 0);
		PlayerPrefs.SetInt ("comp", 2);
		UIEventListener.Get (pauseBtn).onClick += OnButtonClk;
		UIEventListener.Get (PlayBtn).onClick += OnButtonClk;

		UIEventListener.Get (moreGamesBtn_MainMenu).onClick += OnButtonClk;
		UIEventListener.Get (moreGamesBtn_LevelFinish).onClick += OnButtonClk;
		UIEventListener.Get (moreGamesBtn_CrashPanel).onClick += OnButtonClk;

		UIEventListener.Get (ReloadBtn).onClick += OnButtonClk;
		UIEventListener.Get (NextBtn).onClick += OnButtonClk;
		UIEventListener.Get (MainMenuBtn_LevelFinish).onClick += OnButtonClk;
		UIEventListener.Get (MainMenuBtn_CrashPanel).onClick += OnButtonClk;
		UIEventListener.Get (ReloadBtn_LevelFinish).onClick += OnButtonClk;
		UIEventListener.Get (soundoffBtn).onClick += OnButtonClk;
		UIEventListener.Get (soundonBtn).onClick += OnButtonClk;

		UIEventListener.Get (restes).onClick += OnButtonClk;
		// startTime keeps 50 before the level is added: on level 3, timeLeft becomes 53, and since
		// timerCount decrements before its first wait, the label first shows 52.
		startTime = timeLeft;
		timeLeft=timeLeft+MenuPage.currentLevel;
		level.text="Level "+MenuPage.currentLevel.ToString();
		StartCoroutine("timerCount");
		
	}

	void ResetCar()
	{
		Debug.Log ("ResetCar is called...... ");
		car.transform.localPosition=lastPoint.transform.localPosition;
	}

	/// <summary>
	/// Dispatches on the clicked object's name, so each case must match a scene object's name;
	/// names with no case do nothing.
	/// </summary>
	void OnButtonClk (GameObject obj)
	{
		switch (obj.gameObject.name){

		case "reset":
			ResetCar();
			break;

			case "BuletsBtnOff":
					PlayerPrefs.SetString ("wepon", "bullets");
					break;
			case "MissileBtnOff":
				PlayerPrefs.SetString ("wepon", "missile");
					break;

			// Time.timeScale 0 freezes the level and also the WaitForSeconds in timerCount. Sound
			// is muted only when "snd" is 1, so a player with sound off stays silent after resume.
			case "PauseBtn":
				if (PlayerPrefs.GetInt ("snd") == 1) {
					AudioListener.volume=0;
				}
			
			        PlayBtn.SetActive(true);
					pauseBtn.SetActive(false);
					Time.timeScale=0;
					Debug.Log("enter the switch pause");
						break;
						
			case "PlayBtn":
				if (PlayerPrefs.GetInt ("snd") == 1) {
					AudioListener.volume=1;
				}
				
					PlayBtn.SetActive(false);
					pauseBtn.SetActive(true);
					Time.timeScale=1;
					Debug.Log("enter the switch play");
						break;
					
					case "mainmenuBtn":
						Reset ();
						Time.timeScale=1;
						Debug.Log("Main Manu called>>>>>>>");
						Application.LoadLevel(MS_Constant.Menu);
						break;
						
						// The buttons are named for the state they show: clicking "SoundOff" turns
						// sound on and stores "snd" 1, and "SoundOn" does the reverse.
						case "SoundOff":
						soundoffBtn.SetActive(false);
						soundonBtn.SetActive(true);
						AudioListener.volume=1;
						PlayerPrefs.SetInt ("snd",1);
						break;
						
		case "SoundOn":
			AudioListener.volume=0;
			soundoffBtn.SetActive(true);
			soundonBtn.SetActive(false);
			PlayerPrefs.SetInt ("snd",0);
			break;
						
					// Reset writes "reload" 0, so it must run before "reload" is set to 1 here;
					// the new level number is stored before the loading scene loads.
					case "nextBtn":
						Reset ();
						PlayerPrefs.SetInt ("reload",1);
						Time.timeScale=1;
						MenuPage.currentLevel=	MenuPage.currentLevel+1;
				        Debug.Log("level clicked :"+MenuPage.currentLevel);
						PlayerPrefs.SetInt("currentLevel",MenuPage.currentLevel);
						Debug.Log("Next button is called>>>>>>>>>");
									Application.LoadLevel(MS_Constant.LoadingScreen);			
						 break;
						
					case "reloadBtn":
					Debug.Log("reload");
									
									Reset();
						
								     PlayerPrefs.SetInt ("reload",1);
									Time.timeScale = 1;
									
					               Application.LoadLevel(MS_Constant.LoadingScreen);
					break;
      case "MoreGBtn":
				Debug.Log("moregaembuttonCalled ...............");
				Application.OpenURL("market://search?q=pub:LanroRex");

					break;
		
					
					}
					
				
			}



	/// <summary>
	/// Rewrites one '|'-separated field of "starData" for the current level and keeps the others.
	/// With no saved data the array holds nine nulls, which append as empty text, so level 2 with
	/// "1" star gives "|1|||||||".
	/// </summary>
	void postStarData()
	{
		string oldData=string.Empty;
		string[] splittedData= new string[9];
		
		oldData=PlayerPrefs.GetString("starData");
		
		if(oldData!=string.Empty)
		{
			splittedData=oldData.Split("|".ToCharArray());
			Debug.Log(splittedData.Length);
		}
	
		// stars depends only on startTime (50) and timeLeft at this moment. With timeLeft 30,
		// a=50 ≥ 30 gives "1"; with timeLeft 60, 100 ≥ 60 gives "2".
		int a=Mathf.RoundToInt(startTime);
		
		string stars=string.Empty;
		// When timeLeft exceeds three times startTime, stars stays empty and the level's field is
		// written empty.
		if(a>=timeLeft)
			stars="1";
		else if(a*2>=timeLeft && a<timeLeft)
			stars="2";
		else if(a*3>=timeLeft && a*2<timeLeft)
			stars="3";
		
		string newData=string.Empty;
		
		// If the saved data has fewer fields than the current level number, no index matches and
		// this level's rating is not written.
		for(int j=0; j<splittedData.Length; j++)
		{
			if(j==  MenuPage.currentLevel-1)
				newData+=stars;
			else
				newData+=splittedData[j];
			if(j<splittedData.Length-1)
				newData+="|";
		}
		Debug.Log("result"+newData);
		PlayerPrefs.SetString("starData",newData);
		
	}


	// Update is called once per frame
	void Update ()
	{
		// -1 is SleepTimeout.NeverSleep, keeping the screen awake during play.
		Screen.sleepTimeout=-1;
		// Once finish, crash or timeout has set levelEnded, the music stays off.
		if(PlayerPrefs.GetInt("music")==0 || levelEnded==1){
			musicBg.GetComponent<AudioSource>().enabled=false;
		}
		else{
			musicBg.GetComponent<AudioSource>().enabled=true;
		}
		// The levelEnded check makes this block run once, even if "comp" is set again later.
		if (PlayerPrefs.GetInt("comp") == 1 && levelEnded==0) {
			StopAllCoroutines();

						// "hscore" keeps the largest timeLeft at finish, so more time remaining
						// counts as better.
						if (PlayerPrefs.GetFloat ("hscore") < timeLeft) {
								PlayerPrefs.SetFloat ("hscore", timeLeft);
						}
						postStarData();
						lvltxt.text="Level "+MenuPage.currentLevel.ToString()+" Completed";
			                levelEnded=1;
						level.text="Level "+MenuPage.currentLevel.ToString();
						// Both keys are set to the next level's number.
						PlayerPrefs.SetInt ("level", MenuPage.currentLevel+1);
						PlayerPrefs.SetInt ("levelones", MenuPage.currentLevel+1);
						Debug.Log ("Code worked ");
						if (PlayerPrefs.GetInt ("snd") == 0) {
							levelComp.GetComponent<AudioSource> ().enabled = false;
							musicBg.GetComponent<AudioSource> ().enabled = false;
						} else {
							levelComp.GetComponent<AudioSource> ().enabled = true;
							musicBg.GetComponent<AudioSource> ().enabled = false;
						}
						// Level 9 is the last level scene in MS_Constant, so the next button is
						// hidden and reload is offered instead.
						if (MenuPage.currentLevel == 9) {
								lvltxt.text="GameFinish\nTap More Games";
								mainScreenPanel.SetActive (false);
								finishPanel.SetActive(true);
								NextBtn.SetActive(false);
								ReloadBtn_LevelFinish.SetActive(true);
								
								

						} else {
					Debug.Log("Game is finish .....");
								mainScreenPanel.SetActive (false);
								finishPanel.SetActive (true);
								NextBtn.SetActive (true);
								ReloadBtn_LevelFinish.SetActive (false);
						}
						// Reset already writes "comp" 0; the next line writes it again.
						Reset ();
						PlayerPrefs.SetInt ("comp", 0);
			PlayerPrefs.SetInt("doits",0);
		
						

				}
		// Unlike the finish branch, coroutines are not stopped here, but setting Time.timeScale to
		// 0 halts timerCount's wait.
		if(PlayerPrefs.GetInt("crash")==1 && levelEnded==0)
		{
			Crash=true;
			levelEnded=1;
			// Shows the time remaining, not elapsed, beside the stored best.
			score.text="Your Time       "+timeLeft.ToString();
			hscore.text="Best Time   "+PlayerPrefs.GetFloat("hscore").ToString();
			PlayerPrefs.SetInt ("level", MenuPage.currentLevel+1);
			
			if (PlayerPrefs.GetInt ("snd") == 0) {
				gameOver.GetComponent<AudioSource> ().enabled = false;
				musicBg.GetComponent<AudioSource> ().enabled = false;
			} else {
				gameOver.GetComponent<AudioSource> ().enabled = true;
				musicBg.GetComponent<AudioSource> ().enabled = false;
			}
			mainScreenPanel.SetActive(false);
			Debug.Log("GameIs crash................");
			crashPanel.SetActive(true);
			PlayerPrefs.SetInt("crash",0);
			PlayerPrefs.SetInt("doits",0);
			Time.timeScale=0;
			Reset ();
		}
		
	}

	/// <summary>
	/// Each run lowers timeLeft by one, shows it, waits a scaled second, then either starts a fresh
	/// copy of itself or, on timeout, ends the level.
	/// </summary>
	IEnumerator timerCount()
	{
		
		timeLeft--;
		timer.text=timeLeft.ToString();
		yield return new WaitForSeconds(1);
		// The timeout only shows the crash panel if finish or crash has not already set levelEnded.
		if(timeLeft<=0 && levelEnded==0)
		{
			levelEnded=1;
			crashPanel.SetActive(true);
			mainScreenPanel.SetActive(false);
			if (PlayerPrefs.GetInt ("snd") == 0) {
				gameOver.GetComponent<AudioSource> ().enabled = false;
				musicBg.GetComponent<AudioSource> ().enabled = false;
			} else {
				gameOver.GetComponent<AudioSource> ().enabled = true;
				musicBg.GetComponent<AudioSource> ().enabled = false;
			}
			// Deactivating the car ends driving without pausing time, unlike the crash branch.
			car.SetActive(false);
			StopCoroutine("timerCount");
			
		}
		else
			StartCoroutine("timerCount");
	}

	/// <summary>
	/// Starts the asynchronous load, then resets state and restores normal time before yielding
	/// until the load finishes.
	/// </summary>
	IEnumerator loadScene (string loadscene)
	{
		
		System.GC.Collect();
		
		AsyncOperation async = Application.LoadLevelAsync (loadscene);
		Reset ();
		Time.timeScale = 1;
		yield return async;
	}

	/// <summary>
	/// Static so any script can clear the shared input and level keys; it zeros the counters and
	/// sets "resets" to 1 rather than 0.
	/// </summary>
	public static void Reset ()
	{
		PlayerPrefs.SetFloat ("down", 0);
		PlayerPrefs.SetInt ("downPressed", 0);
		PlayerPrefs.SetFloat ("speed", 0);
		PlayerPrefs.SetInt ("speedPressed", 0);
		PlayerPrefs.SetFloat ("back", 0);
		PlayerPrefs.SetInt ("backPressed", 0);
		PlayerPrefs.SetFloat ("up", 0);
		PlayerPrefs.SetInt ("upPressed", 0);
		PlayerPrefs.SetInt ("time", 0);
		PlayerPrefs.SetFloat ("values", 0);
		PlayerPrefs.SetInt("playIt",0);
		PlayerPrefs.SetInt("crash",0);
		PlayerPrefs.SetInt ("camera", 0);
		PlayerPrefs.SetInt ("resets", 1);
		PlayerPrefs.SetInt ("reload", 0);
		PlayerPrefs.SetInt ("comp", 0);
		PlayerPrefs.SetInt ("GameOn", 0);
		PlayerPrefs.SetInt ("doits", 0);
		PlayerPrefs.SetFloat("x",0);
		PlayerPrefs.SetFloat("y",0);
		PlayerPrefs.SetInt("boost",0);
		PlayerPrefs.SetInt("backss",0);
		PlayerPrefs.SetInt("launch",0);
		count=0;
		Money=0;
		wepons=0;
		destruction=0;
	}


	
}
