/*
 * Publishes the enabled in-game UI through staticscript; UpdateCashText shows the saved money
 * total, the same key the car selection label reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHandler : MonoBehaviour
{
	public static UIHandler staticscript;

	public Text mtext_cash;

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

	public void UpdateCashText()
	{
		mtext_cash.text = PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned).ToString();
	}
}
