/*
 * Holds the menu's four sliding buttons with a slide-out position for each, and publishes the
 * enabled instance through staticscript, which is set only when empty and cleared by any
 * instance's OnDisable. OutMenuButton hands all four buttons their slide-out position and their
 * own delay in one call, so callers can stagger them.
 */
using UnityEngine;

public class MenuButtonSlideHandler : MonoBehaviour
{
	public static MenuButtonSlideHandler staticscript;

	[Header("Slide UI scripts")]
	public SlideUI script_button1;
	public SlideUI script_button2;
	public SlideUI script_button3;
	public SlideUI script_button4;

	[Header("SlideOut Position")]
	public Vector2 mv_button1Out;
	public Vector2 mv_button2Out;
	public Vector2 mv_button3Out;
	public Vector2 mv_button4Out;

	void OnEnable()
	{
		if(staticscript == null)
		{
			staticscript = this;
		}
	}
	void OnDisable()
	{
		if(staticscript != null)
		{
			staticscript = null;
		}
	}

	public void OutMenuButton(float _delay1, float _delay2, float _delay3, float _delay4)
	{
		script_button1.SetSlideValue(1, _delay1, mv_button1Out);
		script_button2.SetSlideValue(1, _delay2, mv_button2Out);
		script_button3.SetSlideValue(1, _delay3, mv_button3Out);
		script_button4.SetSlideValue(1, _delay4, mv_button4Out);
	}
}
