/*
 * Animates the pause menu. Three SlideUI panels slide between set in and out positions, and three
 * buttons pop by scaling. The shared menu state is set to Pause when the buttons finish growing
 * and back to Gameplay when they finish shrinking. Other code reaches the enabled instance through
 * staticscript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseUITween : MonoBehaviour 
{

	public static PauseUITween	staticscript;

	[Header("btn GameObjects")]
	public GameObject			mg_resume;
	public GameObject			mg_retry;
	public GameObject			mg_sound;

	[Header("Slide UI")]
	public SlideUI				script_Panel;
	public SlideUI				script_more;
	public SlideUI				script_home;

	[Header("Slide Position")]
	public Vector2				mv_Panel;
	public Vector2				mv_more;
	public Vector2				mv_home;

	[Header("SlideOut Position")]
	public Vector2				mv_PanelOut;
	public Vector2				mv_moreOut;
	public Vector2				mv_homeOut;

	Image						mImg_alpha;

	void	OnEnable()
	{
		// The first enabled instance claims the static reference. Disabling any instance clears
		// it.
		if(staticscript == null)
		{
			staticscript = this;
		}
	}

	void	OnDisable()
	{
		if(staticscript!=null)
		{
			staticscript=null;
		}
	}
	// Use this for initialization
	void Start () 
	{
		mImg_alpha = this.gameObject.GetComponent<Image>();
	}


	public	void	PopBtnIn()
	{
		iTween.ScaleTo(mg_resume,iTween.Hash("Scale",Vector3.one, "time", 1, "delay", 0.3f));
		iTween.ScaleTo(mg_retry,iTween.Hash("Scale",Vector3.one, "time", 1, "delay", 0.6f));
		// The sound button finishes last, about 1.6 s after the call, and its completion sets the
		// state to Pause.
		iTween.ScaleTo(mg_sound,iTween.Hash("Scale",Vector3.one, "time", 1, "delay", 0.6f,"OnComplete","StateChange", "OnCompleteTarget", this.gameObject));
	}
	void	StateChange()
	{
		StaticVariables.enum_MenuState = e_MenuState.Pause;
	}

	public IEnumerator SlideInPanelIn(float _delay)
	{
		// The panel slides in first. The home and more panels follow after _delay, and the buttons
		// pop 0.05 s after that.
		script_Panel.SetSlideValue(1.0f, 0.15f, mv_Panel);
		yield return new WaitForSeconds(_delay);
		script_home.SetSlideValue(1.0f, 0.15f, mv_home);
		script_more.SetSlideValue(1.0f, 0.3f, mv_more);
		this.Invoke("PopBtnIn",0.05f);
	}

	public	void	Fade(float _fromvalue,float _toValue)
	{
		// Tweens the alpha of this object's image from _fromvalue to _toValue over 0.35 s, after a
		// 0.12 s delay.
		iTween.ValueTo(this.gameObject, iTween.Hash("from",_fromvalue, "to",_toValue, "time", 0.35f,"delay",0.12f,"onupdatetarget", this.gameObject, "onupdate", "FadeValue", "easeType", iTween.EaseType.linear));
	}

	void	FadeValue(float _value)
	{
		// Only alpha changes; the existing RGB values are kept. It uses mImg_alpha, which is only
		// set once Start has run.
		mImg_alpha.color = new Color(mImg_alpha.color.r,mImg_alpha.color.g,mImg_alpha.color.b,_value);
	}

	public	void	PauseUIOut()
	{
		
	}
	public	void	PopBtnOut()
	{
		iTween.ScaleTo(mg_resume,iTween.Hash("Scale",Vector3.zero, "time", 1, "delay", 0.3f));
		iTween.ScaleTo(mg_retry,iTween.Hash("Scale",Vector3.zero, "time", 1, "delay", 0.6f));
		// The sound button's completion returns the state to Gameplay.
		iTween.ScaleTo(mg_sound, iTween.Hash("Scale",Vector3.zero, "time", 1, "delay", 0.6f,"OnComplete","StateChangeOut", "OnCompleteTarget", this.gameObject));
	}
	void	StateChangeOut()
	{
		StaticVariables.enum_MenuState = e_MenuState.Gameplay;
	}
	public IEnumerator SlideInPanelOut(float _delay)
	{
		// Reverses the slide-in order: the side panels leave first, then the main panel after
		// _delay.
		script_home.SetSlideValue(1.0f, 0.15f, mv_homeOut);
		script_more.SetSlideValue(1.0f, 0.3f, mv_moreOut);
		yield return new WaitForSeconds(_delay);
		script_Panel.SetSlideValue(1.0f, 0.15f, mv_PanelOut);
		this.Invoke("PopBtnOut",0.05f);
	}
}
