/*
 * Runs one level of a shooting game. Awake picks the target and a random environment, then sets
 * target points, bullets, zoom, noise and bullet price from the current level and the selected
 * weapon, and loads the guns with those bullets. Each reduceBullets call counts down, and when
 * bullets reach zero a delayed check compares currentPoints with target_Points to move to the
 * completed or failed state. One state field decides which UI group is visible, and state changes
 * also trigger ad calls unless CAN_SHOW_ADS holds a nonzero value. Rewarded videos write flags
 * into PlayerPrefs that Update polls every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Facebook.Unity;


public class GamePlayManager : MonoBehaviour {

    /// <summary>
    /// displayUI_Of switches on this; playing and paused toggle through onPause and onResume, while
    /// completed and failed are reached only from checkLevelStatus.
    /// </summary>
    public enum gameState
    {
        playing,
        paused,
        completed,
        failed
    }

	[Header("General Settings", order=0)]

	[Space(5, order=1)]
	public gameState currentLevelState;

	[Tooltip("Valid Environment Number is from 1 to 3")]
	[Space(15, order=2)]
	public int environmentNo = 1;
	/// <summary>
	/// Inspector values are replaced in Awake by createLevel, which sets these together with
	/// noise_Zooming and oneBulletPrice from the level table; currentPoints is only read in this
	/// class.
	/// </summary>
	public int target_Points = 12, total_Bullets = 7;
	public int currentPoints;
	/// <summary>
	/// Overwritten in Awake with MenuManager.currentLevel, so the tooltip range is not enforced
	/// here.
	/// </summary>
	[Tooltip("Valid Target Type is from 1 to 10")]
	public int target_Type = 1;
    /// <summary>
    /// Cleared in Start; Update fills it from the H_Target tag after the position reward, and the
    /// null check keeps the 4-unit shift from repeating every frame.
    /// </summary>
    [SerializeField]
    private Transform Target_is;
    public float zoom_FOV = 20;
	public float noise_Zooming = 0.05f;
	public int oneBulletPrice = 500;

	[Space(15, order=3)]

	//  General refrences
	[Header("General Refrences", order=4)]
	[Space(5, order=5)]
	public GameObject[] allEnvironments;
	public Text targetPointsText;
	public Text totalBulletsText;
	public Gun[] mGunScript;
	public GameObject targetsRoot;
	public GameObject[] allTargets;

	[Space(10, order=6)]

	//  MainUI Refrences
	[Header("Main UI Refrences", order=7)]
	[Space(5, order=8)]
	public GameObject mainCanvas;
	public GameObject gamePlayObjects;
	public GameObject pauseObjects;
	public GameObject levelFailedObjects;
	public GameObject levelCompleteObjects;
    public GameObject Fail_Vedio;
    [Header("Other UI Refrences", order=9)]
	[Space(5, order=10)]
	public Text bulletAmountText; 
	public Text bulletOfferText;
	public Text totalBulletsPriceText;
	public Text pointsStatusText;
	[Space(5, order=11)]
	public GameObject inappDialog;
	public GameObject clickDisableImage;

	// hide varables in inspector
	private int totalBulletsRequired;
	/// <summary>
	/// Both are set by checkLevelStatus when the level fails and are read by getBullets, so a
	/// purchase uses the figures from the latest failure.
	/// </summary>
	private int totalBulletsPrice;

    public GameObject VideoButton;
    public GameObject VideoButtonRotation;
    public bool Positsionbool = false;
    public bool rotationbool = false;
    public bool rewarded = false;

    /// <summary>
    /// Assigned in Start, not Awake, so it is not updated to this object until Start has run.
    /// </summary>
    public static GamePlayManager Instance;
	void Awake() {
     

        // Time.timeScale is global and survives scene loads, so it is set back to 1 in case an
        // earlier scene changed it.
        Time.timeScale = 1;
		// Level 3 activates allTargets[2] and disables the rest; a level above allTargets.Length
		// leaves every target disabled.
		target_Type = MenuManager.currentLevel;
		//	activate appropriate target game object
		for (int i=0; i<allTargets.Length; i++) {
			if (target_Type == (i+1)) {
				allTargets [i].SetActive (true);
			} else {
				allTargets [i].SetActive (false);
			}
		}
		// Must run before the gun loops below, which read the total_Bullets, zoom_FOV and
		// noise_Zooming values it sets.
		createLevel ();

        // Random.Range with ints excludes the upper bound, so this yields 1 to 3, one per
        // environment.
        environmentNo= Random.Range(1, 4);
        //	activate appropriate environment
        for (int i = 0; i < allEnvironments.Length; i++) {
			if (environmentNo == (i + 1)) {
				allEnvironments[i].SetActive(true);
			} else {
				allEnvironments[i].SetActive(false);
			}
		}

        // Splits the bullets as 1 into AmmoIn and the rest into Clip; level 3's 7 bullets give
        // Clip 6.
        for (int i = 0; i < mGunScript.Length; i++)
        {
            mGunScript[i].AmmoIn = 1;
            mGunScript[i].Clip = total_Bullets - 1;
        }


        // A missing key reads as 0, so ads are shown unless some code has stored a nonzero value.
        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowBanner();
        }
        for (int i = 0; i < mGunScript.Length; i++)
        {
            mGunScript[i].ZoomFOVLists[0] = zoom_FOV;
            mGunScript[i].noise_Zoomed = noise_Zooming; 
                }

        }
    public void showInterstitialAd()
    {
        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowInterstitial();
        }
    }
    // Use this for initialization
    void Start () {
		Instance = this;
        Target_is = null;
        // These PlayerPrefs flags persist between plays, so they are reset to 0 to keep rewards
        // from an earlier level from hiding buttons or moving the target in this one.
        PlayerPrefs.SetInt("Position_is", 0);
        PlayerPrefs.SetInt("Stop_spinner", 0);

		// Puts the level into the playing state and shows the gameplay UI from the first frame.
		onResume ();
	}

	/// <summary>
	/// Rewarded video callbacks only write PlayerPrefs flags; this method turns them into scene
	/// changes on the next frame.
	/// </summary>
	void Update() {
        if (PlayerPrefs.GetInt("Position_is") == 1)
        {
            VideoButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("Stop_spinner") == 1)
        {
            VideoButtonRotation.SetActive(false);
        }
        // After the position reward, the H_Target object is found once and moved 4 units along z.
        if (PlayerPrefs.GetInt("Position_is") == 1 && Target_is==null)
        {
            Target_is=GameObject.FindGameObjectWithTag("H_Target").transform;
            Target_is.position = Target_is.transform.position + new Vector3(0, 0, 4);
        }
        // The canvas follows IM_ActionCamera.isGUI every frame, overriding any other activation of
        // it.
        if(IM_ActionCamera.isGUI)
        {
            mainCanvas.SetActive(true);

        }
        else
        {
            mainCanvas.SetActive(false);
        }
		// Example: 15 points on a 40-point level shows "15/40".
		targetPointsText.text = "" + currentPoints +"/"+ target_Points;
		totalBulletsText.text = "" + total_Bullets;



		//  Escape key
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Escape works only while the GUI is shown, and does nothing in the completed or
			// failed states.
			if(IM_ActionCamera.isGUI) {
				if(currentLevelState == gameState.playing) {
					onPause ();
				} else if(currentLevelState == gameState.paused) {
					onResume ();
				} 
			}
		}
	}
public void onPause() {
		currentLevelState = gameState.paused;
		displayUI_Of (currentLevelState);

        // Ad calls run only when CAN_SHOW_ADS is 0.
        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            print(" herhe");
            AdsManager.Instance.PauseUnityHeyzappApplovin();

            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.showNativeAds();
        }
    }

	public void onResume() {
		currentLevelState = gameState.playing;
		displayUI_Of(currentLevelState);
		print("total_Bullets :" + total_Bullets);

        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.hideNativeAd();

        }
    }

    public void Icon22()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }

    /// <summary>
    /// Called only from checkLevelStatus, after the offer texts and price have been filled in.
    /// </summary>
    void onLevelFail() {
		currentLevelState = gameState.failed;
		displayUI_Of (currentLevelState);

        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.showNativeAds();
            AdsManager.Instance.QuitFailHeyzappUnityApplovin();

        }
    }

	void onLevelComplete() {
		// LEVEL_NO rises only when the current level is at or past the stored value, so replaying
		// an older level never lowers it. Level 30 changes nothing.
		if (MenuManager.currentLevel < 30) {
			if(MenuManager.currentLevel >= PlayerPrefs.GetInt("LEVEL_NO", 0)) {
				PlayerPrefs.SetInt ("LEVEL_NO",MenuManager.currentLevel + 1);
			}
		} 
		currentLevelState = gameState.completed;
		displayUI_Of (currentLevelState);

		// The ad calls in Complete run 1 second after the completed UI appears.
		Invoke ("Complete", 1f);
    }
    void Complete()
    {
        
        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.showNativeAds();
            AdsManager.Instance.CompUnityApplovinAdmob();
        }
    }
	void displayUI_Of(gameState currentState) {
		switch (currentState) {
		case gameState.playing:
			gamePlayObjects.SetActive (true);
			pauseObjects.SetActive (false);
			levelFailedObjects.SetActive (false);
			levelCompleteObjects.SetActive (false);
			break;
		case gameState.paused:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive (true);
			levelFailedObjects.SetActive (false);
			levelCompleteObjects.SetActive (false);
			break;
		case gameState.failed:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive (false);
			levelFailedObjects.SetActive (true);
			levelCompleteObjects.SetActive (false);
			break;
		case gameState.completed:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive (false);
			levelFailedObjects.SetActive (false);
			levelCompleteObjects.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// The guard keeps calls at zero from going negative or scheduling a second check.
	/// </summary>
	public void reduceBullets() {
		if (total_Bullets >0) {
			total_Bullets--;

			if(total_Bullets == 0) {
				// The result is decided 3 seconds after the last bullet, so changes to
				// currentPoints in that window still count.
				Invoke ("checkLevelStatus",3);
			}
		}
	}
	void checkLevelStatus() {

		if (currentPoints < target_Points) {
			// Integer division: target 40 with 15 points gives 25/10 = 2 bullets, while target 20
			// with 15 points gives 0, which is raised to 1 below.
			totalBulletsRequired = (target_Points - currentPoints)/10;

			if (totalBulletsRequired == 0) {
				totalBulletsRequired = 1;
			}

			print ("__LevelFailed\t\tRemaining Points : " + (target_Points - currentPoints) + "\t\tMore Bullets Required : " + totalBulletsRequired);

			pointsStatusText.text = "Points " + currentPoints + "/" + target_Points;
			bulletAmountText.text = "x " + totalBulletsRequired;

			if(totalBulletsRequired == 1) {
				bulletOfferText.text = "Would you like to get\nextra " + totalBulletsRequired +" bullet and continue?";
			} else {
				bulletOfferText.text = "Would you like to get\nextra " + totalBulletsRequired +" bullets and continue?";
			}
	        // Level 3 needing 2 bullets costs 2 × 540 = 1080 coins.
	        totalBulletsPrice = totalBulletsRequired * oneBulletPrice;
		    totalBulletsPriceText.text = "" + totalBulletsPrice;

			onLevelFail();
		} else if(currentPoints >= target_Points) {
            print("__LevelCleared");

			onLevelComplete();
		}
	}

	public void getBullets() {
        // If enough coins are stored, the price is deducted, the guns are reloaded with exactly
        // the bullets offered, and play resumes. Otherwise the in-app dialog opens and the state
        // stays failed.
        if (PlayerPrefs.GetInt("TOTAL_COINS", 0) >= totalBulletsPrice)
        {

            PlayerPrefs.SetInt("TOTAL_COINS", (PlayerPrefs.GetInt("TOTAL_COINS", 0) - totalBulletsPrice));
            // Replaces the count (which is 0 here) and loads the guns with the same split as
            // Awake.
            total_Bullets = totalBulletsRequired;
            for (int i = 0; i < mGunScript.Length; i++)
            {
                mGunScript[i].AmmoIn = 1;
                mGunScript[i].Clip = total_Bullets - 1;
            }
            onResume();
        }
        else {
            inappDialog.SetActive(true);
        }
	}

	public void setNextLevel() {
		// MenuManager.currentLevel is capped at 30. This method records Level_comp and handles ads
		// but does not load a scene itself.
		if(MenuManager.currentLevel < 30) {
			MenuManager.currentLevel++;
		}
        PlayerPrefs.SetInt("Level_comp", 1);

        if (PlayerPrefs.GetInt("CAN_SHOW_ADS", 0) == 0)
        {
            AdsManager.Instance.ShowBanner();
            AdsManager.Instance.hideNativeAd();

        }
    }


    // loader functions
    public void loadScene(string sceneName)
    {
        // Shown before the async load starts so that clicks are blocked while the scene loads.
        clickDisableImage.SetActive(true);

        Application.LoadLevelAsync(sceneName);
    }
    void createLevel()
    {
        print("Current Level : " + MenuManager.currentLevel);
        print("Sel W : " + PlayerPrefs.GetInt("SELECTED_WEAPON", 0));
        // Higher weapon numbers give a smaller field of view, which means a stronger zoom. Unknown
        // values fall back to 20.
        switch (PlayerPrefs.GetInt("SELECTED_WEAPON", 0))
        {
            case 1: zoom_FOV = 20; break;
            case 2: zoom_FOV = 17; break;
            case 3: zoom_FOV = 15; break;
            case 4: zoom_FOV = 12; break;
            case 5: zoom_FOV = 9; break;
            case 6: zoom_FOV = 7; break;
            default:    zoom_FOV = 20; break;
        }

        // From level 1 to 30, noise_Zooming rises by 0.0025 and oneBulletPrice by 20 per level,
        // from 0.0125 and 500 up to 0.085 and 1080.
        switch (MenuManager.currentLevel)
        {
            case 1: target_Points = 20; total_Bullets = 5; noise_Zooming = 0.0125f; oneBulletPrice = 500; break;
            case 2: target_Points = 30; total_Bullets = 6; noise_Zooming = 0.015f; oneBulletPrice = 520; break;
            case 3: target_Points = 40; total_Bullets = 7; noise_Zooming = 0.0175f; oneBulletPrice = 540; break;
            case 4: target_Points = 50; total_Bullets = 7; noise_Zooming = 0.02f; oneBulletPrice = 560; break;
            case 5: target_Points = 60; total_Bullets = 7; noise_Zooming = 0.0225f; oneBulletPrice = 580; break;
            case 6: target_Points = 80; total_Bullets = 10; noise_Zooming = 0.025f; oneBulletPrice = 600; break;
            case 7: target_Points = 70; total_Bullets = 10; noise_Zooming = 0.0275f; oneBulletPrice = 620; break;
            case 8: target_Points = 90; total_Bullets = 11; noise_Zooming = 0.03f; oneBulletPrice = 640; break;
            case 9: target_Points = 120; total_Bullets = 15; noise_Zooming = 0.0325f; oneBulletPrice = 660; break;
            case 10: target_Points = 80; total_Bullets = 10; noise_Zooming = 0.035f; oneBulletPrice = 680; break;
            case 11: target_Points = 90; total_Bullets = 8; noise_Zooming = 0.0375f; oneBulletPrice = 700; break;
            case 12: target_Points = 100; total_Bullets = 8; noise_Zooming = 0.04f; oneBulletPrice = 720; break;
            case 13: target_Points = 30; total_Bullets = 2; noise_Zooming = 0.0425f; oneBulletPrice = 740; break;
            case 14: target_Points = 50; total_Bullets = 3; noise_Zooming = 0.045f; oneBulletPrice = 760; break;
            case 15: target_Points = 120; total_Bullets = 7; noise_Zooming = 0.0475f; oneBulletPrice = 780; break;
            case 16: target_Points = 60; total_Bullets = 6; noise_Zooming = 0.05f; oneBulletPrice = 800; break;
            case 17: target_Points = 90; total_Bullets = 9; noise_Zooming = 0.0525f; oneBulletPrice = 820; break;
            case 18: target_Points = 100; total_Bullets = 10; noise_Zooming = 0.055f; oneBulletPrice = 840; break;
            case 19: target_Points = 120; total_Bullets = 12; noise_Zooming = 0.0575f; oneBulletPrice = 860; break;
            case 20: target_Points = 160; total_Bullets = 10; noise_Zooming = 0.06f; oneBulletPrice = 880; break;
            case 21: target_Points = 120; total_Bullets = 12; noise_Zooming = 0.0625f; oneBulletPrice = 900; break;
            case 22: target_Points = 100; total_Bullets = 10; noise_Zooming = 0.065f; oneBulletPrice = 920; break;
            case 23: target_Points = 160; total_Bullets = 10; noise_Zooming = 0.0675f; oneBulletPrice = 940; break;
            case 24: target_Points = 120; total_Bullets = 10; noise_Zooming = 0.07f; oneBulletPrice = 960; break;
            case 25: target_Points = 240; total_Bullets = 20; noise_Zooming = 0.0725f; oneBulletPrice = 980; break;
            case 26: target_Points = 50; total_Bullets = 5; noise_Zooming = 0.075f; oneBulletPrice = 1000; break;
            case 27: target_Points = 60; total_Bullets = 6; noise_Zooming = 0.0775f; oneBulletPrice = 1020; break;
            case 28: target_Points = 60; total_Bullets = 6; noise_Zooming = 0.080f; oneBulletPrice = 1040; break;
            case 29: target_Points = 140; total_Bullets = 14; noise_Zooming = 0.0825f; oneBulletPrice = 1060; break;
            case 30: target_Points = 160; total_Bullets = 16; noise_Zooming = 0.085f; oneBulletPrice = 1080; break;
            // Any level outside 1 to 30 gets a small fixed setup with free bullets.
            default: target_Points = 10; total_Bullets = 2; noise_Zooming = 0.0125f; oneBulletPrice = 0;  break;
        }
    }

    /// <summary>
    /// The rewarded flag is set even when no ad is ready. If Unity Ads is not ready, the request
    /// goes to AdsManager, and this method's callback is not used.
    /// </summary>
    public void showRewardedVideo()
    {
        rewarded = true;
        if (Advertisement.IsReady())
        {

            ShowOptions options = new ShowOptions();
            options.resultCallback = (result) =>
            {
                UnityEngine.Debug.Log(result.ToString());
                // Read by CashReceive: 1 rewarded, 2 skipped, 3 unable to play.
                PlayerPrefs.SetInt("RewardedVideoStatus", result == ShowResult.Finished ? 1 : result == ShowResult.Skipped ? 2 : 3);
                if (result == ShowResult.Finished)
                {
                    UnityEngine.Debug.Log("Watched full Video . Result was :: " + result);
                    // The full 500-coin reward is given only for a finished view.
                    PlayerPrefs.SetInt("TOTAL_COINS", (PlayerPrefs.GetInt("TOTAL_COINS", 0) + 500));
                }
                else
                {
                    UnityEngine.Debug.Log("No award given. Result was :: " + result);
                }
            };
            Advertisement.Show(null, options);
        }
        else
        {
            AdsManager.Instance.ShowRewardBasedVideo();

        }
    }

    public void Watch_vedio_for_Position()
    {
        
        // Only a finished view sets Position_is to 1; Update then hides VideoButton and moves the
        // target.
        Positsionbool = true;
        if (Advertisement.IsReady())
        {

            ShowOptions options = new ShowOptions();
            options.resultCallback = (result) =>
            {
                UnityEngine.Debug.Log(result.ToString());
                if (result == ShowResult.Finished)
                {
                    UnityEngine.Debug.Log("Watched full Video . Result was :: " + result);
                    PlayerPrefs.SetInt("Position_is", 1);
                }
                else
                {
                    UnityEngine.Debug.Log("No award given. Result was :: " + result);
                }
            };
            Advertisement.Show(null, options);
        }
        else
        {
            AdsManager.Instance.ShowRewardBasedVideo();
        }
    }
    
    /// <summary>
    /// Shows the failure notice, and Fail_To_Vedio_now hides it again after 1.5 seconds.
    /// </summary>
    public void Fail_To_Vedio()
    {
        Fail_Vedio.SetActive(true);
        Invoke("Fail_To_Vedio_now", 1.5f);
    }

    public void Purchase(string Buy)
    {
        PurchaseHandler.instance.Purchase(Buy);
    }
    void Fail_To_Vedio_now()
    {
        Fail_Vedio.SetActive(false);

    }
    public void Watch_vedio_for_Stop_Rotation()
    {
        
        rotationbool = true;
        if (Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = (result) =>
            {
                UnityEngine.Debug.Log(result.ToString());
                if (result == ShowResult.Finished)
                {
                    UnityEngine.Debug.Log("Watched full Video . Result was :: " + result);
                    // Update sees this flag on the next frame and hides VideoButtonRotation.
                    PlayerPrefs.SetInt("Stop_spinner", 1);
                }
                else
                {
                    UnityEngine.Debug.Log("No award given. Result was :: " + result);
                }
            };
            Advertisement.Show(null, options);
        }
        else
        {
            UnityEngine.Debug.Log("UnityAD Failed to Fetch");
            // Unlike the other video methods, this one has no AdsManager fallback and only shows
            // the failure notice.
            Fail_To_Vedio();

        }

    }

}
