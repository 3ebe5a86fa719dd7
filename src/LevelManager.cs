/*
 * Shows one level from the inspector array. On enable it reads the saved 1-based level number,
 * hides every entry and turns on the entry at that number minus one. Start then passes the same
 * object to GameManager, relying on OnEnable having already set the number.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static LevelManager staticscript; 
	public GameObject [] mg_levelDataArray;
	public int mi_levelSelected;
	public bool mb_istestLevel;

	void OnEnable () {
		if(staticscript == null)
		{
			staticscript = this;           
		}
		ActivateLevel();
	}

	void OnDisable () {
		if(staticscript!=null)
		{
			staticscript = null;
		}
	}

	void ActivateLevel(){

		StaticVariables.sv_ilevelSelected = PlayerPrefs.GetInt("StaticVariables.sv_ilevelSelected");

		for(int i=0;i<mg_levelDataArray.Length;i++){
			mg_levelDataArray[i].SetActive(false);
		}
        Debug.Log ("we are activating level num :"+((StaticVariables.sv_ilevelSelected - 1)));
		// Level 1 maps to index 0, and level 25 maps to index 24.
		mg_levelDataArray[(StaticVariables.sv_ilevelSelected - 1)].SetActive(true);
	}

	void Start () {
		SendLevelData();
	}
	void SendLevelData(){
		Debug.Log (StaticVariables.sv_ilevelSelected);
		GameManager.staticscript.SetLevelData(mg_levelDataArray[(StaticVariables.sv_ilevelSelected - 1)]);
	}
}
