using UnityEngine;

public class FinishLineDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only objects tagged "Player" count; "comp" = 1 is the flag the level script polls each frame
	/// to show the finish panel.
	/// </summary>
	void OnTriggerEnter(Collider other)

	{
				if (other.gameObject.tag == "Player") {
						Debug.Log ("finished");
						PlayerPrefs.SetInt ("comp", 1);
					}
	}
}
