/*
 * Plays the title as a chain of image fills. ReverseCall fills the reverse image from 0 to 1, and
 * when it completes it runs RPCall, which fills the RP image the same way. Each tween sends its
 * value to the matching fill method, which sets that image's fillAmount.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleAnimationHandler : MonoBehaviour {

	public static TitleAnimationHandler	staticscript;


	[Header("Title object for Animation")]
	public	GameObject		mg_RP;
	public	GameObject		mg_reverse;
	public	GameObject		mg_carGame;

	Image		mImg_reverse;
	Image		mImg_RP;
	void	OnEnable()
	{
		if(staticscript == null)
		{
			staticscript = this;
		}
	}
	void	OnDisable()
	{
		if(staticscript != null)
		{
			staticscript = null;
		}
	}
	// Use this for initialization
	void Start () 
	{
		// The fill methods use these cached images, so no tween should run before Start.
		mImg_reverse 	= mg_reverse.GetComponent<Image>();
		mImg_RP 		= mg_RP.GetComponent<Image>();
	}

	public void RPCall()
	{	
		// Starts at once and fills over 0.5 s.
		iTween.ValueTo(mg_RP, iTween.Hash("from",0,"to",1,"time",0.5f,"delay", 0f,"onupdatetarget", this.gameObject, "onupdate", "RPFill", "easeType", iTween.EaseType.linear,
			"OnComplete","ParkingCall", "OnCompleteTarget", this.gameObject));
	}
	public void ReverseCall()
	{
		// Begins 0.1 s after the call. Its completion starts RPCall, so the whole chain takes
		// about 1.1 s.
		iTween.ValueTo(mg_reverse, iTween.Hash("from",0,"to",1,"time",0.5f,"delay", 0.1f,"onupdatetarget", this.gameObject, "onupdate", "ReverseFill", "easeType", iTween.EaseType.linear,
			"OnComplete","RPCall", "OnCompleteTarget", this.gameObject));
	}
	public void ParkingCall()
	{
	}	
	public void CarGame()
	{
	}
	public void ReverseFill(float _value)
	{
		mImg_reverse.fillAmount = _value;
	}
	public void RPFill(float _value)
	{
		mImg_RP.fillAmount = _value;
	}
	public void ParkingFill(float _value)
	{
	}
}
