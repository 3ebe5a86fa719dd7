/*
 * This is a level-selection button numbered by its object name. On Start it scales in and checks
 * saved progress to enable its collider or grey out its child button. Clicking an unlocked one
 * records the level and asks the manager to load the theme.
 */
using UnityEngine;

public class SelectedLevel : MonoBehaviour
{

    int CurrentLevel;
    bool isClicked = false;
    Transform selectBtn;
    string levelSelectionArray;
    public GameObject VideoButton;
    RaycastHit hit;

    void OnMouseDown()
    {
        isClicked = true;

        if (PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) >= CurrentLevel && isClicked)
        {

            StaticVariables.sv_iInitialLevel = CurrentLevel;
            LevelSelectionManager.staticscript.ThemeLoad();
        }

    }

    public void ValidationOfUnlock()
    {

        string[] CurrentLevelName = gameObject.name.Split('_');
        // A name such as Level_7 splits into Level and 7, giving level 7. A name with no
        // underscore throws.
        CurrentLevel = int.Parse(CurrentLevelName[1]);

        iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", .5f, "delay", .2f, "easetype", iTween.EaseType.easeOutBack));
        levelSelectionArray = PlayerPrefs.GetString(StaticVariables.sv_LevelSelectionArray);

        // The saved string holds one character per level, so level 7 reads index 6.
        char c = levelSelectionArray[CurrentLevel - 1];

        // Any level up to the highest saved level counts as unlocked, whatever the string says.
        if (PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels) >= CurrentLevel)
        {
            c = '1';
        }

        if (c == '1')
        {
            gameObject.GetComponent <BoxCollider>().enabled = true;

            // This raises the saved highest level when this one is at or above it.
            if (CurrentLevel >= PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels))
            {

                PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, CurrentLevel);

            }


        }
        else
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;

            selectBtn.gameObject.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

            selectBtn.GetChild(0).GetComponent<TextMesh>().color = new Color(.5f, .5f, .5f, 1);
        }
    }

    void OnMouseExit()
    {
    }

    void Awake()
    {
        // Awake runs before Start, so the first child is found before ValidationOfUnlock uses it.
        selectBtn = gameObject.transform.GetChild(0);
    }

    // Use this for Initialization
    void Start()
    {

        ValidationOfUnlock();

        Debug.Log(name + " prefs value  StaticVariables.sv_iprefLevels " + PlayerPrefs.GetInt(StaticVariables.sv_iprefLevels, 0));

    }

    public void UnLockThisLevel()
    {
        PlayerPrefs.SetInt(StaticVariables.sv_iprefLevels, CurrentLevel);
        ValidationOfUnlock();
    }

    public int CurrentLevelIs()
    {
        return CurrentLevel;

    }

}
