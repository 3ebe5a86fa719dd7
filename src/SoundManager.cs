/*
 * Publishes the enabled instance through staticscript; LevelSelectionPage plays the AudioSource on
 * its own object, which must have one.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager staticscript;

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

	public void LevelSelectionPage()
	{
		GetComponent<AudioSource>().Play();
	}
}
