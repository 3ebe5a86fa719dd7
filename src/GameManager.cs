using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager staticscript;

	public GameObject mg_levelData;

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

	public void SetLevelData(GameObject _level)
	{
		mg_levelData = _level;
	}

	public void LevelComplete()
	{
		// The level after the one played is unlocked; saved progress never goes down.
		int nextLevel = Mathf.Min(StaticVariables.sv_ilevelSelected + 1, 25);
		if(nextLevel > PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels))
		{
			PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, nextLevel);
		}
	}
}
