/*
 * Holds state shared across scenes in static fields, which outlive scene loads, together with the
 * names of the PlayerPrefs keys the game saves under.
 */
using UnityEngine;

public class StaticVariables
{
	/// <summary>
	/// GameManager.LevelComplete unlocks the level after this one, capped at 25.
	/// </summary>
	public static int			sv_ilevelSelected;
	public static int			sv_iInitialLevel;
	public static int			sv_iThemeNumber;
	/// <summary>
	/// A scene name, not a key: LoadingManager opens it on Start, and it is null until something
	/// sets it.
	/// </summary>
	public static string		sv_sLoadScene;
	public static e_SCENE_STATE	mCurrentScene;
	public static e_MenuState	enum_MenuState;

	// PlayerPrefs keys.
	public static string sv_iprefLevels = "sv_iprefLevels";
	public static string sv_iprefMoneyEarned = "sv_iprefMoneyEarned";
	public static string sv_prefVehiclesBought = "sv_prefVehiclesBought";
	public static string sv_LevelSelectionArray = "sv_LevelSelectionArray";
	public static string sv_LevelSelectionWatchVideoArray = "sv_LevelSelectionWatchVideoArray";
	public static string _levelStarsData = "_levelStarsData";
	public static string sv_videoCount = "sv_videoCount";
	public static string sv_videoCount2 = "sv_videoCount2";
	public static string sv_videoCount3 = "sv_videoCount3";
	public static string sv_videoCount4 = "sv_videoCount4";
	public static string sv_videoCount5 = "sv_videoCount5";
	public static string sv_videoCount6 = "sv_videoCount6";
	public static string sv_videoCount7 = "sv_videoCount7";
	public static string sv_videoCount8 = "sv_videoCount8";
	public static string sv_videoCount9 = "sv_videoCount9";
	public static string sv_helpShow = "sv_helpShow";
	public static string sv_shareBtn1 = "sv_shareBtn1";
	public static string sv_shareBtn2 = "sv_shareBtn2";
}
