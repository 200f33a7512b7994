/*
 * Runs the exit dialog: on Android, Escape shows the popup, and one click handler routes the yes,
 * no and main-menu buttons by GameObject name to quit, hide the popup or load the menu scene.
 */
using UnityEngine;
using System.Collections;

public class ExitApp : MonoBehaviour {

	public GameObject yesBtn;
	public GameObject noBtn;
	public GameObject exitPop;
	public GameObject exitMainMenuBtn;
	// Use this for initialization
	void Start ()
	{
		// OnButtonClick matches these objects' names, so a renamed button no longer triggers its
		// action.
		UIEventListener.Get (yesBtn).onClick += OnButtonClick;
		UIEventListener.Get (noBtn).onClick += OnButtonClick;
		UIEventListener.Get (exitMainMenuBtn).onClick += OnButtonClick;
	}

	void OnButtonClick(GameObject obj)
	{
		switch(obj.gameObject.name){
			case "yesBtn":
				Application.Quit();
			break;
			
			case "noBtn":
				exitPop.SetActive(false);
				break;
			case "exitMainMenuBtn":
				Application.LoadLevel(MS_Constant.Menu);
			break;
		}
	}
	
	/// <summary>
	/// Forces a garbage collection, starts the asynchronous load, then yields until it completes.
	/// </summary>
	IEnumerator loadScene (string loadscene)
	{
		
		System.GC.Collect();
		
		AsyncOperation async = Application.LoadLevelAsync (loadscene);
		yield return async;
	}


	// Update is called once per frame
	void LateUpdate () {
		if (Application.platform == RuntimePlatform.Android) {

			if (Input.GetKey(KeyCode.Escape))
			{
				exitPop.SetActive (true);
			}
		}
	}
	void ITWEEN()
	{
		// iTween's RotateBy counts whole turns, so -0.25 is -90 degrees; from the 90 degrees
		// ResetITween sets, each button ends at 0. Delays of 0.1, 0.2 and 0.4 stagger the tweens.
		iTween.RotateBy(yesBtn, iTween.Hash("z", -0.25, "time", 0.5, "easeType", "easeInOutQuad", "loopType", iTween.LoopType.none, "delay", 0.1));
		iTween.RotateBy(noBtn, iTween.Hash("z", -0.25, "time", 0.5, "easeType", "easeInOutQuad", "loopType", iTween.LoopType.none, "delay", 0.2));
		iTween.ScaleTo(exitMainMenuBtn, iTween.Hash("scale", new Vector3(350, 140, 0), "easeType", "easeInOutExpo", "delay", 0.4, "time", 1));
	}

	void ResetITween()
	{
		yesBtn.transform.localRotation=Quaternion.Euler(0,0,90);
		noBtn.transform.localRotation=Quaternion.Euler(0,0,90);
	}
}
