using UnityEngine;

/// <summary>
/// On a menu object: on the first visit of a new calendar day it clears the claimed flag, so the
/// bonus is available until claimed that day.
/// </summary>
public class DailyBonusScript : MonoBehaviour {

	public static bool isDailyBonusAvailable;

	// Pref key: 1 once today's bonus is claimed.
	public static string _dailyBonusClaimed = "DailyBonusClaimed";

	void Awake()
	{
		string _sToday = System.DateTime.Now.ToString("yyyy-MM-dd");
		if(PlayerPrefs.GetString(StaticVariables._sDailyBonusDate) != _sToday) {
			PlayerPrefs.SetString(StaticVariables._sDailyBonusDate, _sToday);
			PlayerPrefs.SetInt(_dailyBonusClaimed, 0);
		}
		isDailyBonusAvailable = PlayerPrefs.GetInt(_dailyBonusClaimed) == 0;
	}
}
