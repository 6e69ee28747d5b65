/*
 * Pays out the end-of-level reward once, in Start: the level's points are multiplied by a factor
 * that depends on the level band, and the result is added to the stored coin total.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCoins : MonoBehaviour {
	public Text mText;
	public GamePlayManager mGameManager;
	int rewardCoins;
	// Use this for initialization

	void Start () {
		// Levels up to 10 pay double, levels 11 to 20 pay triple and levels 21 to 30 pay
		// quadruple. For example, 45 points on level 12 gives 45 x 3 = 135.
		if (MenuManager.currentLevel <= 10) {
			print ("Multiply 2");
			rewardCoins = mGameManager.currentPoints * 2;
			mText.text = "Reward : " + mGameManager.currentPoints + " x 2 = " + rewardCoins;
		} else if (MenuManager.currentLevel > 10 && MenuManager.currentLevel <= 20) {
			print ("Multiply 3");
			rewardCoins = mGameManager.currentPoints * 3;
			mText.text = "Reward : " + mGameManager.currentPoints + " x 3 = " + rewardCoins;

		} else if (MenuManager.currentLevel > 20 && MenuManager.currentLevel <= 30) {
			print ("Multiply 4");
			rewardCoins = mGameManager.currentPoints * 4;
			mText.text = "Reward : " + mGameManager.currentPoints + " x 4 = " + rewardCoins;
		}


		// For levels above 30 no branch runs, so rewardCoins stays 0 and the text is left
		// unchanged. An unset total reads as 0.
		PlayerPrefs.SetInt ("TOTAL_COINS", PlayerPrefs.GetInt ("TOTAL_COINS") + rewardCoins);
	}
}
