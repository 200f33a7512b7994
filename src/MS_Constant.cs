/*
 * Holds scene names passed to Application.LoadLevel; each string must match a scene name exactly,
 * spaces included as in "menu page". The fields are static but not readonly.
 */
using UnityEngine;

public class MS_Constant {

	public static string LogoScreen="LogoScreen";
	public static string Splash="splash";
	public static string Menu="menu page";
	public static string LoadingScreen="LoadingScreen";
	public static string Level1="Level1";
	public static string Level2="Level2";
	public static string Level3="Level3";
	public static string Level4="Level4";
	public static string Level5="Level5";
	public static string Level6="Level6";
	
	public static string Level7="Level7";
	public static string Level8="Level8";
	public static string Level9="Level9";



}
