/*
 * Drives the level-selection screen. Start hides store buttons whose purchases already show in
 * PlayerPrefs, refreshes the money label and runs the UiAllIn animation. Each scale tween of the
 * level parent ends in StateSet, which shows the medal for the swiped-to level. ThemeLoad turns
 * the chosen level into a theme and scene name, and saves the level for LevelManager to read.
 * StoreIn and StoreOut swap between the level UI and the store overlay using the same slide, fade
 * and scale tweens.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class LevelSelectionManager : MonoBehaviour 
{
	/// <summary>
	/// The first enabled instance registers itself here, and OnDisable clears it whichever instance
	/// is being disabled.
	/// </summary>
	public static LevelSelectionManager staticscript;
	[Header("Slide UI scripts")]
	public SlideUI script_back;
	[Header("Slide UI scripts")]
	public SlideUI script_watchVideo;
	[Header("Slide UI scripts")]
	public SlideUI script_storeBtn;
	public SlideUI script_more;
	public SlideUI script_select;
	public SlideUI script_panel;
	public SlideUI script_store;
	public SlideUI script_storeItems;

	[Header("Slide UI scripts")]
	public Vector2 mv_backPosi;
	[Header("Slide UI scripts")]
	public Vector2 m_watchVideoBtnPos;
	[Header("Slide UI scripts")]
	public Vector2 storeBtnPos;
	public Vector2 mv_UnlockLevelsPosi;
	public Vector2 mv_morePosi;
	public Vector2 mv_selectPosi;
	public Vector2 mv_panelPosi;
	public Vector2 mv_store;
	public Vector2 mv_storeItems;
	public GameObject mg_levelSelectionParent;
	public bool mb_userLevelSwipe;
	public Image mImg_badge;
	public Sprite sprite_bronze;
	public Sprite sprite_silver;
	public Sprite sprite_gold;
	public BuyUnlockAnimation script_unlockAnim;
	public Text mtext_playerMoney;
	public GameObject store_NoadsBtn;
	public GameObject store_unlockAllCarsBtn;
	public GameObject store_unlockAllLevelsBtn;
	public GameObject store_unlockAllCarsAndLevelsBtn;
	public GameObject restorebtn;

	public string WatchVideoValue;
	public Image mImg_storeAlpha;
	public Image mImg_closeStore;
	public Text[] PriceTexts;

	void OnEnable () {
		if(staticscript == null)
		{
			staticscript = this;           
		}
	}
	
	void OnDisable () {
		if(staticscript!=null)
		{
			staticscript = null;
		}
	}

	void Start () {
        Debug.Log(PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels)+"levels:::"+PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray));
        // A saved level count of 25 together with a selection string of 25 ones hides the
        // unlock-all-levels button.
        if (PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels)== 25 && PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray) == "1111111111111111111111111")
        {
            PurchaseSuccess_Levels();
        }
        // Ten ones in the vehicles string hides the unlock-all-cars button.
        if (PlayerPrefs.GetString(StaticVariables.sv_prefVehiclesBought) == "1111111111") {
			store_unlockAllCarsBtn.SetActive (false);
		}
		// The combined button is hidden only when both the levels check and the vehicles check
		// above pass.
		if (PlayerPrefs.GetInt (StaticVariables.sv_iprefLevels) == 25 && PlayerPrefs.GetString (StaticVariables.sv_LevelSelectionArray) == "1111111111111111111111111" && PlayerPrefs.GetString (StaticVariables.sv_prefVehiclesBought) == "1111111111") {
			store_unlockAllCarsAndLevelsBtn.gameObject.SetActive (false);
		}
		UpdateMoneyText();
		StaticVariables.mCurrentScene = e_SCENE_STATE.LevelSelection;


		StartCoroutine(UiAllIn(0.5f));

		if(SoundManager.staticscript != null){
			SoundManager.staticscript.LevelSelectionPage();
		}
	}
	
	public void UpdateMoneyText () {
		mtext_playerMoney.text = PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned).ToString();
	}

	/// <summary>
	/// The panel slides first. After _delay the back, store, more and select controls slide in.
	/// After another 0.25 s the level parent scales up, and its OnComplete calls StateSet.
	/// </summary>
	public IEnumerator UiAllIn(float _delay) {

		script_panel.SetSlideValue(1,0.3f,mv_panelPosi);
		yield return new WaitForSeconds(_delay);
		script_back.SetSlideValue(1,0.45f,mv_backPosi);
		script_storeBtn.SetSlideValue(1,0.45f,storeBtnPos);
		script_more.SetSlideValue(1,0.6f,mv_morePosi);
		script_select.SetSlideValue(1,0.6f,mv_selectPosi);
		yield return new WaitForSeconds(0.25f);
		iTween.ScaleTo (mg_levelSelectionParent, iTween.Hash("Scale",Vector3.one,"Time",1,"easetype",iTween.EaseType.easeOutBack,"OnComplete","StateSet","OnCompleteTarget",gameObject));
		// Moves the swipe position to the last saved level, zero-based and capped at 23. For
		// example, 10 saved levels gives 9, and both 24 and 25 give 23.
		SwipeControl.mee.currentValue =PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) - 1 >= 23 ? 23 : PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) - 1;
		ButtonUnlockAnim();
	}

	public void UiAllOut() {
		print ("out");
		// This tween also ends in StateSet, so the medal check and the menu-state write run after
		// the shrink as well.
		iTween.ScaleTo (mg_levelSelectionParent, iTween.Hash ("Scale", Vector3.zero, "Time", 1, "easetype", iTween.EaseType.easeOutBack, "OnComplete", "StateSet", "OnCompleteTarget", gameObject));
	}
	public void StateSet() {
		// Goes through the static instance, so it depends on OnEnable having registered one.
		staticscript.InitialCheck();
		StaticVariables.enum_MenuState = e_MenuState.LevelSelection;
	}

	public void BarInfo(string _funcName,float _value){
		// Tweens from 0 to _value over 0.5 s after a 0.12 s delay. On each update it calls the
		// method named by _funcName on this object with the current value.
		iTween.ValueTo(gameObject,iTween.Hash("from",0,"to",_value,"time",0.5f,"delay",0.12f,"onupdatetarget",gameObject,"onupdate",_funcName,"easeType",iTween.EaseType.linear));
	}
	
	public void ThemeLoad () {
        
		Debug.Log ("ThemeLoad "+StaticVariables.sv_iInitialLevel);
		// Cases 1 to 25 each set theme 1 and a selected level equal to the case number. Any other
		// value leaves both statics as they were.
		switch(StaticVariables.sv_iInitialLevel) {
		case 1:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 1;
			break;
		case 2:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 2;
			break;
		case 3:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 3;
			break;
		case 4:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 4;
			break;
		case 5:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 5;
			break;
		case 6:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 6;
			break;
		case 7:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 7;
			break;
		case 8:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 8;
			break;
		case 9:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 9;
			break;
		case 10:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 10;
			break;
		case 11:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 11;
			break;
		case 12:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 12;
			break;
		case 13:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 13;
			break;
		case 14:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 14;
			break;
		case 15:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 15;
			break;
		case 16:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 16;
			break;
		case 17:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 17;
			break;
		case 18:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 18;
			break;
		case 19:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 19;
			break;
		case 20:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 20;
			break;
		case 21:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 21;
			break;
		case 22:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 22;
			break;
		case 23:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 23;
			break;
		case 24:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 24;
			break;
		case 25:
			StaticVariables.sv_iThemeNumber = 1;
			StaticVariables.sv_ilevelSelected = 25;
			break;
			
		}
		// Only themes 1 and 2 load anything. Both go through the "LoadScene" scene, with the
		// target scene name passed in sv_sLoadScene.
		if(StaticVariables.sv_iThemeNumber == 1){
			StaticVariables.sv_sLoadScene = "Game_Theme_1";
			SceneManager.LoadScene ("LoadScene");
		}else if(StaticVariables.sv_iThemeNumber == 2){
			StaticVariables.sv_sLoadScene = "Game_Theme_2";
			SceneManager.LoadScene("LoadScene");
		}

		// Stored under the literal key that LevelManager.ActivateLevel reads.
		// SceneManager.LoadScene finishes on a later frame, so this line still runs.
		PlayerPrefs.SetInt("StaticVariables.sv_ilevelSelected",StaticVariables.sv_ilevelSelected);
	}

	void InitialCheck () {
		// The key is _levelStarsData followed by the 1-based level number, so swipe position 4
		// reads level 5. Values 1, 2 and 3 pick bronze, silver and gold. Any other value,
		// including the 0 returned for a missing key, leaves the badge unchanged.
		switch (PlayerPrefs.GetInt(StaticVariables._levelStarsData+(SwipeControl.mee.currentValue+1))) 
		{
		case 1:
			Debug.Log("Bronze");
			mImg_badge.sprite = sprite_bronze;
			BadgeEffect();
			break;
		case 2:
			Debug.Log("Silver");
			mImg_badge.sprite = sprite_silver;
			BadgeEffect();
			break;
		case 3:
			Debug.Log("Gold");
			mImg_badge.sprite = sprite_gold;
			BadgeEffect();
			break;
		}
	}

	public void MedalDisplay() {
		// Acts once per swipe, because the flag is cleared right away.
		if(!mb_userLevelSwipe)
			return;
		
		mb_userLevelSwipe = false;
		// The badge is shrunk to zero first so BadgeEffect can bounce it back. When the level has
		// no medal it stays hidden at zero scale.
		mImg_badge.transform.localScale = Vector3.zero;
		switch (PlayerPrefs.GetInt(StaticVariables._levelStarsData+(SwipeControl.mee.currentValue+1))) 
		{
		case 1:
			mImg_badge.sprite = sprite_bronze;
			BadgeEffect();
			break;
		case 2:
			mImg_badge.sprite = sprite_silver;
			BadgeEffect();
			break;
		case 3:
			mImg_badge.sprite = sprite_gold;
			BadgeEffect();
			break;
		}
	}

	public void BadgeEffect () {
		iTween.ScaleTo(mImg_badge.gameObject,iTween.Hash("Scale",Vector3.one,"Time",1,"easeType",iTween.EaseType.easeOutBounce));
	}

	public void ButtonUnlockAnim()
	{
	}

	void Fade(float _fromvalue,float _toValue){
		// Tweens alpha from _fromvalue to _toValue over 0.35 s after a 0.12 s delay. FadeValue
		// keeps the overlay's RGB and replaces only alpha.
		iTween.ValueTo (gameObject,iTween.Hash ("from",_fromvalue,"to",_toValue,"time",0.35f,"delay",0.12f,"onupdatetarget",gameObject,"onupdate","FadeValue","easeType",iTween.EaseType.linear));
	}

	void FadeValue(float _value){
		mImg_storeAlpha.color = new Color(mImg_storeAlpha.color.r,mImg_storeAlpha.color.g,mImg_storeAlpha.color.b,_value);
	}

	/// <summary>
	/// Shrinks the level UI, fades the overlay in, slides the store to mv_store and pops the close
	/// button in after 0.75 s.
	/// </summary>
	public void StoreIn () {
		UiAllOut ();
		Fade (0.0f, 1f);
		script_store.SetSlideValue(1,0,mv_store);
		iTween.ScaleTo(mImg_closeStore.gameObject,iTween.Hash("Scale",Vector3.one,"Time",1,"delay",0.75f,"easetype",iTween.EaseType.easeOutElastic));
	
	}
	public void StoreOut () {
		// Reverses StoreIn. It restarts UiAllIn, fades from 0.75 down to 0, slides the store off
		// to (0, 1000) and shrinks the close button at once.
		StartCoroutine(UiAllIn(0.5f));

		Fade (0.75f, 0);
		script_store.SetSlideValue(1,0,new Vector2(0,1000));
		iTween.ScaleTo(mImg_closeStore.gameObject,iTween.Hash("Scale",Vector3.zero,"Time",1,"delay",0f,"easetype",iTween.EaseType.easeOutElastic));
	}
	public void PurchaseSuccess_Levels () {
        Debug.Log ("unlock all levels  suc");
		store_unlockAllLevelsBtn.gameObject.SetActive (false);
	}
	public void DisableCarsAndLevelsBtn(){
		store_unlockAllCarsAndLevelsBtn.gameObject.SetActive (false);
		// Also hides the matching button on CarSelectionUIHandler's static instance, which must be
		// set when this runs.
		CarSelectionUIHandler.staticscript.store_unlockAllCarsAndLevelsBtn.gameObject.SetActive (false);
	}
}
