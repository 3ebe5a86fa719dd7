using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
	// The scene "LoadScene" opens the scene that ThemeLoad asked for.
	void Start()
	{
		SceneManager.LoadScene(StaticVariables.sv_sLoadScene);
	}
}
