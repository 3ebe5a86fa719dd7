using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public static SwipeControl mee;

	// Zero-based: 0 is level 1 and 24 is level 25.
	public int currentValue;
	public float minSwipeDistance = 50f;

	Vector3 mv_pressPosition;

	void Awake()
	{
		mee = this;
	}

	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			mv_pressPosition = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0))
		{
			float _dragX = Input.mousePosition.x - mv_pressPosition.x;
			if(_dragX <= -minSwipeDistance && currentValue < 24)
			{
				Swiped(1);
			}
			else if(_dragX >= minSwipeDistance && currentValue > 0)
			{
				Swiped(-1);
			}
		}
	}

	void Swiped(int _step)
	{
		// A drag to the left shows the next level, to the right the previous one.
		currentValue += _step;
		LevelSelectionManager.staticscript.mb_userLevelSwipe = true;
		LevelSelectionManager.staticscript.MedalDisplay();
	}
}
