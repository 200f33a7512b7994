using UnityEngine;

/// <summary>
/// The menu page's script; the level scripts only share the chosen level, 1 to 9, through it.
/// </summary>
public class MenuPage : MonoBehaviour {
	public static int currentLevel = 1;
}
