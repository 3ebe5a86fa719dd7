/*
 * Runs the main menu scene. On Start it writes default PlayerPrefs values for any missing keys,
 * sets the menu state, hides the store and shows the menu page through a zero-delay coroutine. A
 * static reference lets other scripts reach the active instance. Transitions are chained with
 * coroutines, Invoke and iTween callbacks on fixed delays; for example, BarOut schedules MenuOut
 * after 0.25s, which plays the exit animation and slides the buttons out. AddCoins is static: it
 * updates the saved coin total and refreshes the money text of the first UI handler whose static
 * reference is set.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GUIAnimator;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuManager_New : MonoBehaviour 
{
	/// <summary>
	/// Set in OnEnable only while empty, so the first enabled instance wins. Any instance's
	/// OnDisable clears it.
	/// </summary>
	public static MenuManager_New staticscript;
	private delegate void CallFunction();

	[Header ("PopEffect GameObjects")]
	public MenuPopUpEffects script_menuUI;

	[Header ("Slide Effect Positions")]
	public Vector3 mv_settingPanelSlide;

	public GameObject MenuPage,StorePage,salePage;

	CallFunction callBack;
	[HideInInspector]
	public bool b_about;

	void Awake()
	{
		
	}

	void OnEnable()
	{
		if(staticscript == null)
		{
			staticscript = this;
		}
	}
	void OnDisable()
	{
		if (staticscript != null) {
			staticscript = null;
		}
	}

	void Start()
	{
		PlayerPrefsSet ();
		StaticVariables.enum_MenuState = e_MenuState.Menu;
		StoreOut ();
		StartCoroutine (MenuIn (0f));
		// GetInt returns 0 for a missing key, so an absent key and 0 both skip the call. Any other
		// value activates MenuPage again through CallMenuUI.
		if(PlayerPrefs.GetInt(DailyBonusScript._dailyBonusClaimed) == 0){
			
		}else{
			CallMenuUI ();
		}
	}

	void Update(){
		
	}


	public void CallMenuUI()
	{
		MenuPage.SetActive (true);
	}
		
	public void BarIn () {
	}

	public void BarOut () {	
		// Invoke looks MenuOut up by name, so renaming MenuOut would stop this call without a
		// compile error.
		Invoke ("MenuOut",0.25f);
	}

	public IEnumerator MenuIn(float _delay)
	{
		yield return new WaitForSeconds (_delay);
		MenuPage.SetActive (true);
	}
	public void MenuOut()
	{
		StartCoroutine(script_menuUI.OnExitAnimation (0.15f));
		// Needs MenuButtonSlideHandler.staticscript to be set. If it is null, this line throws
		// after the exit animation has already started.
		MenuButtonSlideHandler.staticscript.OutMenuButton (0.60f, 0.45f, 0.30f, 0.15f);
	}

	public IEnumerator MenuUIBtn(float _delay)
	{
		yield return new WaitForSeconds (_delay);
		StartCoroutine(script_menuUI.OnEntryAnimation (e_MenuState.Menu, 0.75f));
	}

	public IEnumerator SettingsIn (float _delay) {

		Debug.Log ("settings in");
		yield return new WaitForSeconds (_delay);
		SlideInSettings ();
	}
		
	public void SettingsOut () {
		SlideOutSettings();
		// The settings slide out at once, and the menu entry animation starts after 0.75s.
		// MenuUIBtn then passes its own 0.75f to OnEntryAnimation.
		StartCoroutine (MenuUIBtn (0.75f));
	}


	private void Fade(float _fromvalue, float _toValue){

		// Tweens from _fromvalue to _toValue over 0.35s, starting after a 0.12s delay. It calls
		// FadeValue on each update and SlideInSettings when done. Both are found by name on this
		// GameObject, so renaming them breaks the tween callbacks.
		iTween.ValueTo (gameObject, iTween.Hash ("from", _fromvalue, "to", _toValue, "time", 0.35f, "delay", 0.12f,
			"onupdatetarget", gameObject, "onupdate", "FadeValue", "easeType", iTween.EaseType.linear,
			"OnComplete", "SlideInSettings", "OnCompleteTarget", gameObject
		));
	}


	public void FadeValue(float _value){
		
	}


	private void SlideInSettings(){
		
	}

	private void SlideOutSettings(){
		
	}

	public void AboutInfoIn(){
		
	}
	public void AboutInfoOut(){
		
	}

	private void Fade(string _functCall, float _fromvalue, float _toValue){

		// Same tween as Fade above but with no completion callback. _functCall must name a method
		// on this GameObject that takes one float.
		iTween.ValueTo(gameObject, iTween.Hash("from", _fromvalue, "to", _toValue, "time", 0.35f, "delay", 0.12f,		
			"onupdatetarget", gameObject, "onupdate", _functCall, "easeType", iTween.EaseType.linear
		));
	}
	public void IntergerInfo(float _value){
		
	}
	public void AboutInfo(float _value){
		
	}

	public IEnumerator StoreIn (float _delay) {

		yield return new WaitForSeconds (_delay);
		StorePage.SetActive (true);
	}

	private void SlideInStore(){
		
	}


	public void StoreOut () {
		StorePage.SetActive (false);
	}
	public void SlideOutStore(){
		
	}

	public void DailyBonusIn(){
		
	}
	public void DailyBonusOut(){
		
	}

	private void PlayerPrefsSet(){
		// Each key is written only when missing, so saved progress survives every later Start.
		if (!PlayerPrefs.HasKey (StaticVariables.sv_iprefLevels)) {
			PlayerPrefs.SetInt (StaticVariables.sv_iprefLevels, 1);
		}

		if (!PlayerPrefs.HasKey (StaticVariables.sv_iprefMoneyEarned)) {
			PlayerPrefs.SetInt (StaticVariables.sv_iprefMoneyEarned, 0);
		}

		if (!PlayerPrefs.HasKey (StaticVariables.sv_prefVehiclesBought)) {
            // One character per slot, with only the first slot set to 1. Purchaser writes all ten
            // as 1.
            PlayerPrefs.SetString(StaticVariables.sv_prefVehiclesBought, "1000000000");
        }
        if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount, 2);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount2)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount2, 3);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount3)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount3, 4);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount4)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount4, 5);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount5)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount5, 7);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount6)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount6, 7);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount7)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount7, 8);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount8)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount8, 9);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_videoCount9)) {
			PlayerPrefs.SetInt (StaticVariables.sv_videoCount9, 10);
		}
		if (!PlayerPrefs.HasKey (StaticVariables.sv_helpShow)) {
			PlayerPrefs.SetInt (StaticVariables.sv_helpShow, 0);
		}
		if(!PlayerPrefs.HasKey(StaticVariables.sv_LevelSelectionArray)){
			// A 25-character string with only the first position set to 1. Purchaser overwrites it
			// with all 1s.
			PlayerPrefs.SetString (StaticVariables.sv_LevelSelectionArray,"1000000000000000000000000");
            
        }
        if (!PlayerPrefs.HasKey(StaticVariables.sv_LevelSelectionWatchVideoArray))
        {
            // 25 comma-separated values, one for each position of the level selection string
            // above.
            PlayerPrefs.SetString(StaticVariables.sv_LevelSelectionWatchVideoArray, "3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3,3");
        }
        if (!PlayerPrefs.HasKey(StaticVariables.sv_shareBtn1))
        {
            PlayerPrefs.SetString(StaticVariables.sv_shareBtn1, "false");
        }
        if (!PlayerPrefs.HasKey(StaticVariables.sv_shareBtn2))
        {
            PlayerPrefs.SetString(StaticVariables.sv_shareBtn2, "false");
        }
    }


	public void SalePageIn(){
		salePage.SetActive (true);
	}

	public static void AddCoins(int addCoins){
		// Reads, adds and writes back with no bounds check. For example, 100 saved plus 50 stores
		// 150, and a negative addCoins subtracts.
		PlayerPrefs.SetInt (StaticVariables.sv_iprefMoneyEarned, PlayerPrefs.GetInt (StaticVariables.sv_iprefMoneyEarned) + addCoins);
		// Only the first handler with a non-null static reference, checked in this order, has its
		// text refreshed.
		if (CarSelectionUIHandler.staticscript) {
			CarSelectionUIHandler.staticscript.UpdateMoneyText ();
			print ("in carselection");
		} else if (LevelSelectionManager.staticscript) {
			LevelSelectionManager.staticscript.UpdateMoneyText ();
			print ("in levelselection");
		} else if (UIHandler.staticscript) {
			UIHandler.staticscript.UpdateCashText ();
			print ("in levelcomplete");
		}
	}

	public void onDailyBonusClaim(){
	}
}
