/*
 * When an object tagged Player enters this trigger, the game manager's LevelComplete method is run
 * by name two seconds later.
 */
using UnityEngine;

public class LevelComplete : MonoBehaviour
{

    public GameObject[] effect;

    void OnTriggerEnter(Collider col)
    {

        if (col.GetComponent<Collider>().tag == "Player")
        {

            GameManager.staticscript.Invoke("LevelComplete", 2);

        }

    }

    void LevelCompleteM()
    {
        GameManager.staticscript.LevelComplete();
    }

}
