/*
 * Slides a UI element's anchored position to a target with an iTween value tween. The ease and
 * loop type are set per object, and each frame's value is written back to the element through
 * MoveCanvasElement.
 */
using UnityEngine;

public class SlideUI : MonoBehaviour 
{


	RectTransform		mRect_this;
	RectTransform		mRect_slide;
	public	iTween.EaseType		easeTypeSlide;
	public	iTween.LoopType		looptypeSlide;
	void	OnEnable()
	{
		// Set in OnEnable, so SetSlideValue on an object that was never enabled passes null and
		// does nothing.
		mRect_this = this.gameObject.GetComponent<RectTransform>();
	}
	// Use this for initialization
	void Start () 
	{
	}

	public void	SetSlideValue(float _time, float _delay, Vector3		_moveTo)
	{
		// The Vector3 target becomes a Vector2, so any z value is dropped.
		SlideUICall(_time,
			_delay,
			mRect_this,
			_moveTo);
	}

	public void		SlideUICall( 	float		animationTime, 
		float		animationDelay,
		RectTransform UIobject,
		Vector2  	_targetPosition)
	{
		if(UIobject == null)
			return;
		// Saved because the update callback receives only the value, not which rect to move.
		mRect_slide = UIobject;
		iTween.ValueTo(this.gameObject, iTween.Hash("from",UIobject.anchoredPosition,"to",_targetPosition,"time",animationTime,"delay",animationDelay,"onupdatetarget", this.gameObject, "onupdate", "MoveCanvasElement",
			"loopType", looptypeSlide, "easeType", easeTypeSlide));
	}
	public void MoveCanvasElement(Vector2 position)
	{
		mRect_slide.anchoredPosition = position;
	}
}
