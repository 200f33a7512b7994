/*
 * Turns NGUI press events on four on-screen buttons into control values that other code reads
 * through static fields and PlayerPrefs. OnPress picks a flag from the GameObject's own name
 * ("speed", "back", "up", "down"), and Update rewrites the matching float and "...Pressed" keys
 * from that flag every frame. The flags and values are static, so all instances share them and
 * each instance's Start clears all four.
 */
using UnityEngine;
using System.Collections;

public class ButtonOnPress:MonoBehaviour {
	public static bool pressed = false;
	public static bool pressed2 = false, pressed3 = false, pressed4 = false;
	public static float speed = 0, breaks = 0, up = 0, down = 0;

	private float startTimer;
	/// <summary>
	/// Until the first OnPress copies the object's name here, no branch in Update matches and
	/// nothing is written.
	/// </summary>
	private string buttonName = "name";

	// Use this for initialization
	void Start () {
		pressed = false;
		pressed2 = false;
		pressed3 = false;
		pressed4 = false;
		speed = 0;
		breaks = 0;
		up = 0;
		down = 0;
	}

	// Update is called once per frame
	void Update () {
		if (buttonName == "speed") {
			if (pressed == true) {
				// The static value is -1 while the stored "speed" float is 1, so the two carry
				// opposite signs.
				speed = -1;
				PlayerPrefs.SetInt("speedPressed",1);
				PlayerPrefs.SetFloat("speed" , 1);
			} else {
				speed = 0;
				PlayerPrefs.SetFloat("speed" , 0);
				PlayerPrefs.SetInt("speedPressed",0);
			}
		}
		
		if (buttonName == "back") {
			if (pressed2 == true) {
				breaks = 1;
				PlayerPrefs.SetFloat("back" , 1);
				PlayerPrefs.SetInt("backPressed" , 1);
			} else {
				breaks = 0;
				PlayerPrefs.SetFloat("back" , 0);
				PlayerPrefs.SetInt("backPressed" , 0);
			}
		}
		
		if (buttonName == "up") {
			if (pressed3 == true) {
				up = 1;
				PlayerPrefs.SetFloat("up" , 1);
				PlayerPrefs.SetInt("upPressed" , 1);
			} else {
				up = 0;
				PlayerPrefs.SetFloat("up" , 0);
				PlayerPrefs.SetInt("upPressed" , 0);
			}
		}
		
		if (buttonName == "down") {
			if (pressed4 == true) {
				down = -1;
				PlayerPrefs.SetFloat("down" , 1);
				PlayerPrefs.SetInt("downPressed" , 1);
			} else {
				down = 0;
				PlayerPrefs.SetFloat("down" , 0);
				PlayerPrefs.SetInt("downPressed" , 0);
			}
		}
	}
	
	/// <summary>
	/// Starts timeIEnum, which adds one to startTimer, waits a second and starts itself again; once
	/// startTimer reaches 2 it calls StopCoroutine by name.
	/// </summary>
	public void nosActive()
	{
		StartCoroutine("timeIEnum");
	}

	/// <summary>
	/// Stops every coroutine on this behaviour, including any running timeIEnum.
	/// </summary>
	public void nosDeActive()
	{
		StopAllCoroutines();
	}
	
	void OnPress(bool isPressed)
	{
		buttonName = gameObject.name;
		switch (gameObject.name) {
			case "speed":
				if (isPressed == true){
					pressed = true;
				} else {
					pressed = false;
				}
				break;
				
			case "back":
				if (isPressed == true){
					pressed2 = true;
				} else {
					pressed2 = false;
				}
				break;
				
			case "up":
				if (isPressed == true){
					pressed3 = true;
				} else {
					pressed3 = false;
				}
				break;
				
			case "down":
				if (isPressed == true){
					pressed4 = true;
				} else {
					pressed4 = false;
				}
				break;
		}
	}

	IEnumerator timeIEnum()
	{
		startTimer++;
		yield return new WaitForSeconds(1);
		StartCoroutine("timeIEnum");
		if(startTimer >= 2)
		{
			StopCoroutine("timeIEnum");
		}
	}
}
