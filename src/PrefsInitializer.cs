/*
 * Keeps the screen from sleeping and, on the first launch only, writes default values for ads,
 * sound, level, gun and selected weapon.
 */
using UnityEngine;

public class PrefsInitializer : MonoBehaviour {

	// Use this for initialization

	void Awake()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// FIRST_TIME is set to 1 immediately, so these defaults never overwrite later progress.
		if (PlayerPrefs.GetInt ("FIRST_TIME", 0) == 0) {
			PlayerPrefs.SetInt ("FIRST_TIME", 1);

			PlayerPrefs.SetInt ("CAN_SHOW_ADS", 0);

			PlayerPrefs.SetInt ("GAME_SOUND", 1);

			PlayerPrefs.SetInt ("LEVEL_NO", 1);

			PlayerPrefs.SetInt ("IS_GUN_1", 1);

			PlayerPrefs.SetInt ("SELECTED_WEAPON", 1);
		

		}
	}
}
