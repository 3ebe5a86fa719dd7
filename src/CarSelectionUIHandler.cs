/*
 * Publishes the enabled car selection screen through staticscript, and on UpdateMoneyText shows
 * the saved money total in its label.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelectionUIHandler : MonoBehaviour
{
	public static CarSelectionUIHandler staticscript;

	public GameObject store_unlockAllCarsAndLevelsBtn;
	public Text mtext_playerMoney;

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

	public void UpdateMoneyText()
	{
		mtext_playerMoney.text = PlayerPrefs.GetInt(StaticVariables.sv_iprefMoneyEarned).ToString();
	}
}
