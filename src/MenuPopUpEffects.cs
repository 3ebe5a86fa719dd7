/*
 * Runs a menu's intro and pop-up effects. On load the star images are hidden, and after a short
 * pause the menu buttons slide into place. Two sets of stars then start blinking on their own
 * repeating timers. Callers run OnEntryAnimation and OnExitAnimation as coroutines: entry grows
 * the pop-ups in one after another and sets the shared menu state, and exit waits out a timed
 * sequence before turning this object off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MenuPopUpEffects : MonoBehaviour
{
    public GameObject BG_Panel;
    public GameObject[] PopUpObjects;
    public GameObject[] MenuButtons;
    public Image[] title;
    public Image[] stars;
    public Image[] stars2;
    // Use this for initialization
    void Awake()
    {
        // Zero-duration fades make every star invisible at once, so the first fade-in starts from
        // nothing.
        foreach (Image i in stars)
        {
            i.CrossFadeAlpha(0, 0, false);
        }
        foreach (Image i in stars2)
        {
            i.CrossFadeAlpha(0, 0, false);
        }
    }
    void Start()
    {
        // Waits 0.6 seconds after Start before the buttons move.
        Invoke("ButtonsTwn",0.6f);
    }
    void ButtonsTwn()
    {
        
        for (int i = 0; i < MenuButtons.Length; i++)
        {
            iTween.MoveTo(MenuButtons[0].gameObject, iTween.Hash("x", -497, "time", 1, "islocal", true, "delay", 0.2, "easetype", iTween.EaseType.easeOutBack));
            iTween.MoveTo(MenuButtons[1].gameObject, iTween.Hash("x", 560, "time", 1, "islocal", true, "delay", 0.5, "easetype", iTween.EaseType.easeOutBack));
            iTween.MoveTo(MenuButtons[2].gameObject, iTween.Hash("x", 518, "time", 1,  "delay", 0.2));
        }
        // The two star loops start here and run side by side on separate timers.
        StartCoroutine("StarsFadeIn");
        StartCoroutine("Stars2FadeIn");
    }
	IEnumerator StarsFadeIn()
    {
        // Stars cycle every 2.1 seconds: they wait 1.1 s and fade in over 1 s, then StarsFadeOut
        // waits 1 s and fades them out over 1 s. The two coroutines keep restarting each other
        // until they are stopped or the object is turned off.
        yield return new WaitForSeconds(1.1f);
        foreach (Image i in stars)
        {
            i.CrossFadeAlpha(1, 1, false);
        }
        StartCoroutine("StarsFadeOut");
        
    }
    IEnumerator StarsFadeOut()
    {
        yield return new WaitForSeconds(1);
        foreach (Image i in stars)
        {
            i.CrossFadeAlpha(0, 1, false);
        }
        StartCoroutine("StarsFadeIn");
    }
    IEnumerator Stars2FadeIn()
    {
        // The second set cycles every 1.8 seconds (1 s wait, 0.8 s fade in, 0.8 s wait, 1 s fade
        // out), so it drifts out of step with the first set.
        yield return new WaitForSeconds(1);
        foreach (Image i in stars2)
        {
            i.CrossFadeAlpha(1, 0.8f, false);
        }
        StartCoroutine("Stars2FadeOut");

    }
    IEnumerator Stars2FadeOut()
    {
        yield return new WaitForSeconds(0.8f);
        foreach (Image i in stars2)
        {
            i.CrossFadeAlpha(0, 1, false);
        }
        StartCoroutine("Stars2FadeIn");
    }

    public void OnPanelFade(float val)
    {
    }

    /// <summary>
    /// Must be started with StartCoroutine. The state stays None for the whole animation and is set
    /// to nextState only at the end. For example, with 3 pop-ups and a delay of 0.5, the state
    /// changes after 0.5 + 3 × 0.25 + 0.35 = 1.6 s.
    /// </summary>
    public IEnumerator OnEntryAnimation(e_MenuState nextState, float _delay)
    {
        StaticVariables.enum_MenuState = e_MenuState.None;
        for (int i = 0; i < PopUpObjects.Length; i++)
        {
            // Pop-ups start at zero scale so they can grow in from nothing.
            PopUpObjects[i].transform.localScale = Vector3.zero;
        }

        if (BG_Panel)
        {
            BG_Panel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        }

        yield return new WaitForSeconds(_delay);
        // The menu moves to its parent's origin only after the delay, so it shows up in place just
        // as the tweens begin.
        transform.localPosition = Vector3.zero;

        if (BG_Panel)
        {
            iTween.ValueTo(BG_Panel, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 0.5f, "onupdatetarget", this.gameObject, "onupdate", "OnPanelFade"));
        }

        for (int i = 0; i < PopUpObjects.Length; i++)
        {
            iTween.ScaleTo(PopUpObjects[i], iTween.Hash("Scale", Vector3.one, "time", 1.0f, "easetype", iTween.EaseType.easeOutElastic));
            yield return new WaitForSeconds(0.25f);
        }

        yield return new WaitForSeconds(0.35f);
        StaticVariables.enum_MenuState = nextState;
    }

    public IEnumerator OnExitAnimation(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        // Exit takes _delay plus 0.05 s for each pop-up, plus 0.35 s if BG_Panel is set, and then
        // turns the object off.
        for (int i = PopUpObjects.Length - 1; i >= 0; i--)
        {
			yield return new WaitForSeconds(0.05f);
        }
        if (BG_Panel)
        {
            yield return new WaitForSeconds(0.35f);
        }
        gameObject.SetActive(false);
    }
}
