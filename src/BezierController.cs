using UnityEngine;

public class BezierController : MonoBehaviour
{
	public bool started;
	// The four points of a cubic Bezier curve, start to end.
	public Vector3[] controlPoints = new Vector3[4];
	// Share of the curve covered each second.
	public float speed = 0.25f;

	float mf_progress;

	void Update()
	{
		if(!started)
			return;
		mf_progress = Mathf.Min(1f, mf_progress + speed * Time.deltaTime);
		transform.position = Point(mf_progress);
		if(mf_progress >= 1f)
		{
			started = false;
		}
	}

	Vector3 Point(float t)
	{
		float u = 1f - t;
		return u * u * u * controlPoints[0] + 3f * u * u * t * controlPoints[1] + 3f * u * t * t * controlPoints[2] + t * t * t * controlPoints[3];
	}
}
