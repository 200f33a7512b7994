/*
 * Loads the level chosen by MenuPage.currentLevel in the background while a progress label and
 * texture advance once a second, and holds the new scene back until a timer releases it. Start
 * begins the load with activation off and schedules LoadingText. At 50% LoadingText cancels itself
 * and starts timerCount2, which on Android may show an interstitial before starting run. Run waits
 * five seconds and then lets the loaded scene activate. The async and ticks fields carry the state
 * between these steps.
 */
using UnityEngine;
using System.Collections;

public class loadingScript : MonoBehaviour {
	public UITexture per;
	public UILabel perLabel;

	public Texture2D[] perText = new Texture2D[10];

	/// <summary>
	/// Set by Start and read by run; the scene it loads stays inactive until run flips its flag.
	/// </summary>
	AsyncOperation async;

	/// <summary>
	/// Counts LoadingText calls; each branch matches one whole-number step and adds one, so step n
	/// shows perText[n] and (n+1)*10%.
	/// </summary>
	private float ticks = 0;

	// Use this for initialization
	void Start () {
		ticks = 0;

		if (Application.platform == RuntimePlatform.Android)
		{
			_admobAdsAndroid = (AdmobVNTIS)GameObject.Find("AdmobVNTISObject").GetComponent("AdmobVNTIS");
			if (_admobAdsAndroid != null)
			{
				_admobAdsAndroid.showBanner();
				_admobAdsAndroid.hideBanner();
			}
		}

		if (MenuPage.currentLevel == 1) {
			async = Application.LoadLevelAsync (MS_Constant.Level1);
		}

		if (MenuPage.currentLevel == 2) {
			async = Application.LoadLevelAsync (MS_Constant.Level2);
		}

		if (MenuPage.currentLevel == 3) {
			async = Application.LoadLevelAsync (MS_Constant.Level3);
		}

		if (MenuPage.currentLevel == 4) {
			async = Application.LoadLevelAsync (MS_Constant.Level4);
		}

		if (MenuPage.currentLevel == 5) {
			async = Application.LoadLevelAsync (MS_Constant.Level5);
		}

		if (MenuPage.currentLevel == 6) {
			async = Application.LoadLevelAsync (MS_Constant.Level6);
		}

		if (MenuPage.currentLevel == 7) {
			async = Application.LoadLevelAsync (MS_Constant.Level7);
		}

		if (MenuPage.currentLevel == 8) {
			async = Application.LoadLevelAsync (MS_Constant.Level8);
		}

		if (MenuPage.currentLevel == 9) {
			async = Application.LoadLevelAsync (MS_Constant.Level9);
		}

		// With activation off, Unity loads the scene but does not switch to it, so the progress
		// display stays visible.
		async.allowSceneActivation = false;
		// First call after one second, then every second: ticks 0 at one second shows 10%, and
		// ticks 4 at five seconds shows 50%.
		InvokeRepeating("LoadingText", 1, 1);

	}

	void LoadingText()
    {
		if (ticks >= 0 && ticks < 1)
        {
			perLabel.text = "10%";
            per.mainTexture = perText[0];
			ticks = ticks + 1;
		}
		else if (ticks >= 1 && ticks < 2)
        {
			perLabel.text = "20%";
			per.mainTexture = perText[1];
			ticks = ticks + 1;
		}
		else if (ticks >= 2 && ticks < 3)
        {
			perLabel.text = "30%";
			per.mainTexture = perText[2];
			ticks = ticks + 1;
		}
		else if (ticks >= 3 && ticks < 4)
        {
			perLabel.text = "40%";
			per.mainTexture = perText[3];
			ticks = ticks + 1;
		}
		else if (ticks >= 4 && ticks < 5)
        {
			perLabel.text = "50%";
			per.mainTexture = perText[4];
			ticks = ticks + 1;
			// CancelInvoke stops the repeating LoadingText, so the label stays at 50% while the
			// coroutines run.
			CancelInvoke();
			StartCoroutine("timerCount2");
		}
		else if (ticks >= 5 && ticks < 6)
        {
			perLabel.text = "60%";
			per.mainTexture = perText[5];
			ticks = ticks + 1;
		}
		else if (ticks >= 6 && ticks < 7)
        {
			perLabel.text = "70%";
			per.mainTexture = perText[6];
			ticks = ticks + 1;
		}
		else if (ticks >= 7 && ticks < 8)
        {
			perLabel.text = "80%";
			per.mainTexture = perText[7];
			ticks = ticks + 1;
		}
		else if (ticks >= 8 && ticks < 9)
        {
			perLabel.text = "90%";
			per.mainTexture = perText[8];
			ticks = ticks + 1;
		}
		else if (ticks >= 9 && ticks < 10)
        {
			perLabel.text = "100%";
			per.mainTexture = perText[9];
			ticks = ticks + 1;
		}
    }

	IEnumerator timerCount2()
    {
		// The interstitial shows only on Android with its component found; the level is activated on
		// every platform.
		if (Application.platform == RuntimePlatform.Android)
		{
			_admobAdsAndroidInterstitial = (AdmobVNTIS_Interstitial)GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
			if (_admobAdsAndroidInterstitial != null)
			{
				_admobAdsAndroidInterstitial.showInterstitial();
				yield return new WaitForSeconds(0.1f);
			}
		}
		StartCoroutine("run");
	}

	IEnumerator run()
    {
		// Activation comes about 5.1 seconds after 50% on Android, counting the 0.1 second wait above.
		yield return new WaitForSeconds(5);
		async.allowSceneActivation = true;
	}

	AdmobVNTIS_Interstitial _admobAdsAndroidInterstitial;
	AdmobVNTIS _admobAdsAndroid;

}
