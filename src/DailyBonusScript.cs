using UnityEngine;

public class DailyBonusScript : MonoBehaviour
{
	// PlayerPrefs key: non-zero once the daily bonus has been claimed.
	public static string _dailyBonusClaimed = "_dailyBonusClaimed";
}
