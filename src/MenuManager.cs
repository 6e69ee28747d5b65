/*
 * Drives the main menu scene. It switches between the menu, level selection, store, exit and
 * more-games panels and records which one is showing in currentPanel, so the Escape key can step
 * back. Level buttons, ads, sound and coin rewards are all gated on PlayerPrefs keys. The panel
 * methods are called from UI buttons: each sets currentPanel, toggles the panel objects and, while
 * CAN_SHOW_ADS is 0, tells AdsManager which banner and native ads to show. Start picks the opening
 * panel from the Level_comp flag, and chooseLevel stores the level that showDescriptionPanel,
 * RewardCoins and StageDispaly read through the static currentLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using System;

public class MenuManager : MonoBehaviour {

	/// <summary>
	/// Values stored in currentPanel. The Escape handler in Update acts only on menuPanel,
	/// levelAndStorePanel, exitPanel and moreGamesPanel, and the level selection screen is recorded
	/// as levelAndStorePanel.
	/// </summary>
	public enum displayPanels
	{
		menuPanel = 0,
		levelAndStorePanel,
		Lavel_Slection,
		Store_Panel,
		exitPanel,
		moreGamesPanel
	}

	[Header("General Settings",order=0)][Space(5,order=1)]
	public displayPanels currentPanel;

	[Header("Main UI Refrences",order=2)][Space(5,order=3)]
	public GameObject mainMenuPanel;
	public GameObject levelAndStorePanel;
	public GameObject Lavel_Slection;
	public GameObject Store_Panel;
	public GameObject exitPanel;
	public GameObject moreGamesPanel;
	[Space(15,order=3)]
	public Image soundButton;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	[Space(5,order=3)]
	public GameObject stagesPanel;
	public GameObject storePanel;
	public GameObject inappPanel;
	public GameObject Fail_To_Vedio;
	[Space(15,order=3)]
	public Image stagesTab;
	public Sprite stageSelectedSprite;
	public Sprite stageUnSelectedSprite;
	public Image storeTab;
	public Sprite storeSelectedSprite;
	public Sprite storeUnSelectedSprite;

	[Space(15,order=4)][Header("Misc",order=5)][Space(5,order=6)]
	public GameObject descriptionPanel;

	public Text levelNoText;
	public Text levelObjectiveText;

	/// <summary>
	/// Button at index i is for level i + 1 and is enabled in Awake only when LEVEL_NO reaches that
	/// level.
	/// </summary>
	public Button[] levelButtons;

	public StoreManager mStoreManager;
	[Header("Audio",order=7)][Space(5,order=8)]
	public AudioSource mAudioSource;
	public AudioClip buttonClickAudio;

	/// <summary>
	/// Assigned in Start rather than Awake, so it is not yet set to this object while other objects
	/// in the scene run their Awake.
	/// </summary>
	public static MenuManager Instance;

	/// <summary>
	/// Static, so the chosen level survives scene loads. Defaults to 1 until chooseLevel runs.
	/// </summary>
	public static int currentLevel = 1;

	/// <summary>
	/// Static, so the interstitial in showInterstitialAd is attempted at most once per application
	/// run, not once per menu visit.
	/// </summary>
	static bool First_Time=true;

	public GameObject GunCamera;

	/// <summary>
	/// Cleared by loadScene so Escape stops switching panels once a scene load has started.
	/// </summary>
	bool escapeBtn=true;
	// Use this for initialization

	void Awake()
	{
		// Restores normal time on entering the menu. The delay FAil_Panel schedules through Invoke
		// runs on scaled time.
		Time.timeScale = 1f;
		// Button i is interactable when i <= LEVEL_NO - 1. With LEVEL_NO 3, buttons 0, 1 and 2 are
		// enabled and the rest are disabled; with the unset default of 0, none are enabled.
		for(int i=0;i < levelButtons.Length;i++)
		{
			//  If LEVEL_NO = 1, then only display Level 1 button.. and so on till 15
			if(i <= PlayerPrefs.GetInt("LEVEL_NO",0) - 1 )
			{
				levelButtons[i].interactable = true;
			}
			else
			{
				levelButtons[i].interactable = false;
			}
		}
		setSoundButtonSprite();
	}


	public void Cross()
	{
		GunCamera.SetActive (true);
	}

	void Start () {

		Instance = this;
		print ("0................"+PlayerPrefs.GetInt("Level_comp"));
		// Level_comp set to 1 makes the menu open straight on level selection instead of the main
		// menu.
		if (PlayerPrefs.GetInt ("Level_comp") == 1) {
			currentPanel = displayPanels.levelAndStorePanel;
			mainMenuPanel.SetActive (false);
			Lavel_Slection.SetActive (true);
		} else {
			showMenuPanel ();
			Store_Panel.SetActive (false);
			Lavel_Slection.SetActive (false);
		}
		// Ads run only while CAN_SHOW_ADS is 0, which is also the value when the key is unset.
		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.hideNativeAd ();
		}
		// Clears the flag so the next visit to this scene opens on the main menu again.
		if (PlayerPrefs.GetInt ("Level_comp") == 1) {
			PlayerPrefs.SetInt ("Level_comp", 0);
			Lavel_Slection.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Escape steps back one screen, depending on the panel recorded in currentPanel.
		if (Input.GetKeyUp(KeyCode.Escape) ){
			if(escapeBtn){
			print ("Hoe many Times");
			if(currentPanel == displayPanels.menuPanel)
			{
				showExitPanel();
			}
			else if(currentPanel == displayPanels.levelAndStorePanel)
			{
				// Overlays close first: the description panel, then the in-app panel, and only
				// then does the view return to the main menu.
				if(descriptionPanel.activeInHierarchy)
				{
					descriptionPanel.SetActive(false);
				}
				else if(inappPanel.activeInHierarchy)
				{
					mStoreManager.disableInappPanel();
				}
				else
				{
					showMenuPanel();
				}
			}
			else if(currentPanel == displayPanels.exitPanel || currentPanel == displayPanels.moreGamesPanel)
			{
				showMenuPanel();
			}
		}
		}
	
	}
	
	//Call this method from the level selection buttons, to select a Level
	
	public void chooseLevel(int levelNumber)
	{
		
		
		// Prints the previous level, because the new value is assigned on the next line.
		print(currentLevel);
		currentLevel = levelNumber;
		// Also saved to PlayerPrefs under CurrentLevel, in addition to the static field.
		PlayerPrefs.SetInt("CurrentLevel",currentLevel);
		// Picking a level opens Store_Panel on top of the level selection, but currentPanel is
		// left unchanged.
		Store_Panel.SetActive (true);


		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.hideNativeAd ();
		}
	
	}


	public void loadScene(string sceneName)
	{
		escapeBtn=false;
		Application.LoadLevelAsync(sceneName);
	}
	
	/// <summary>
	/// Shows the main menu and hides every other top-level panel, so it can be called from any
	/// state.
	/// </summary>
	public void showMenuPanel()
	{
		currentPanel = displayPanels.menuPanel;
		
		mainMenuPanel.SetActive(true);
		levelAndStorePanel.SetActive(false);
		Lavel_Slection.SetActive (false);
		exitPanel.SetActive(false);
		Store_Panel.SetActive (false);
		moreGamesPanel.SetActive(false);


		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.hideNativeAd ();
		}
	}

	/// <summary>
	/// Same panel switch as Next_showLevelsPanel; the only difference is that this one shows the
	/// native ad instead of hiding it.
	/// </summary>
	public void Back_showLevelsPanel()
	{
		currentPanel = displayPanels.levelAndStorePanel;

		mainMenuPanel.SetActive(false);
		Lavel_Slection.SetActive(true);
		Store_Panel.SetActive(false);
		exitPanel.SetActive(false);
		moreGamesPanel.SetActive(false);



		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.showNativeAds ();
		}
	}
	public void Next_showLevelsPanel()
	{
		currentPanel = displayPanels.levelAndStorePanel;

		mainMenuPanel.SetActive(false);
		Lavel_Slection.SetActive(true);
		Store_Panel.SetActive(false);
		exitPanel.SetActive(false);
		moreGamesPanel.SetActive(false);


		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.hideNativeAd ();
		}
	}
	
	/// <summary>
	/// Also calls AdsManager's quit-time ad method while ads are enabled.
	/// </summary>
	public void showExitPanel()
	{
		
		print ("Hoe many Times call this");
	
		currentPanel = displayPanels.exitPanel;
		
		Store_Panel.SetActive (false);
		mainMenuPanel.SetActive(false);
		levelAndStorePanel.SetActive(false);
		exitPanel.SetActive(true);
		moreGamesPanel.SetActive(false);

		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0) {
			AdsManager.Instance.ShowBanner ();
			AdsManager.Instance.showNativeAds ();
			AdsManager.Instance.MYQuitFailHeyzappUnityApplovin();
		}
	}
	
	/// <summary>
	/// Unlike the other panel switches, makes no ad calls.
	/// </summary>
	public void showMoreGamesPanel()
	{
		currentPanel = displayPanels.moreGamesPanel;
		
		mainMenuPanel.SetActive(false);
		levelAndStorePanel.SetActive(false);
		exitPanel.SetActive(false);
		Store_Panel.SetActive (false);
		moreGamesPanel.SetActive(true);
	}
	
	public void quitApplication()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Fills the description panel from currentLevel. The stage title is set first, then the
	/// objective text chosen by level.
	/// </summary>
	public void showDescriptionPanel()
	{
		print (" stage" + currentLevel);
		levelNoText.text = "STAGE "+currentLevel;
		print (" stage" + currentLevel);
		descriptionPanel.SetActive(true);
		print("case "+currentLevel);
		// Levels 1 to 30 each have a fixed target score and bullet count. For example, level 9
		// gives "Target : 120 points" and "Bullets : 15".
		switch (currentLevel) {
		case 1:
			{
				levelObjectiveText.text = "Target : " + 20 +
					" points\nBullets : " + 5;
				print("swith "+currentLevel);
				break;
			}
		case 2:
			{
				levelObjectiveText.text = "Target : " + 30 +
					" points\nBullets : " + 6;
				break;
			}
		case 3:
			{
				levelObjectiveText.text = "Target : " + 40 +
					" points\nBullets : " + 7;
				break;
			}
		case 4:
			{
				levelObjectiveText.text = "Target : " + 50 +
					" points\nBullets : " + 7;
				break;
			}
		case 5:
			{
				levelObjectiveText.text = "Target : " + 60 +
					" points\nBullets : " + 7;
				break;
			}
		case 6:
			{
				levelObjectiveText.text = "Target : " + 80 +
					" points\nBullets : " + 10;
				break;
			}
		case 7:
			{
				levelObjectiveText.text = "Target : " + 70 +
					" points\nBullets : " + 10;
				break;
			}
		case 8:
			{
				levelObjectiveText.text = "Target : " + 90 +
					" points\nBullets : " + 11;
				break;
			}
		case 9:
			{
				levelObjectiveText.text = "Target : " + 120 +
					" points\nBullets : " + 15;
				break;
			}
		case 10:
			{
				levelObjectiveText.text = "Target : " + 80 +
					" points\nBullets : " + 10;
				break;
			}
		case 11:
			{
				levelObjectiveText.text = "Target : " + 90 +
					" points\nBullets : " + 8;
				break;
			}
		case 12:
			{
				levelObjectiveText.text = "Target : " + 100 +
					" points\nBullets : " + 8;
				break;
			}
		case 13:
			{
				levelObjectiveText.text = "Target : " + 30 +
					" points\nBullets : " + 2;
				break;
			}
		case 14:
			{
				levelObjectiveText.text = "Target : " + 50 +
					" points\nBullets : " + 3;
				break;
			}
		case 15:
			{
				levelObjectiveText.text = "Target : " + 120 +
					" points\nBullets : " + 7;
				break;
			}
		case 16:
			{
				levelObjectiveText.text = "Target : " + 60 +
					" points\nBullets : " + 6;
				break;
			}
		case 17:
			{
				levelObjectiveText.text = "Target : " + 90 +
					" points\nBullets : " + 9;
				break;
			}
		case 18:
			{
				levelObjectiveText.text = "Target : " + 100 +
					" points\nBullets : " + 10;
				break;
			}
		case 19:
			{
				levelObjectiveText.text = "Target : " + 120 +
					" points\nBullets : " + 12;
				break;
			}
		case 20:
			{
				levelObjectiveText.text = "Target : " + 160 +
					" points\nBullets : " + 10;
				break;
			}
		case 21:
			{
				levelObjectiveText.text = "Target : " + 120 +
					" points\nBullets : " + 12;
				break;
			}
		case 22:
			{
				levelObjectiveText.text = "Target : " + 100 +
					" points\nBullets : " + 10;
				break;
			}
		case 23:
			{
				levelObjectiveText.text = "Target : " + 160 +
					" points\nBullets : " + 10;
				break;
			}
		case 24:
			{
				levelObjectiveText.text = "Target : " + 120 +
					" points\nBullets : " + 10;
				break;
			}
		case 25:
			{
				levelObjectiveText.text = "Target : " + 240 +
					" points\nBullets : " + 20;
				break;
			}
		case 26:
			{
				levelObjectiveText.text = "Target : " + 50 +
					" points\nBullets : " + 5;
				break;
			}
		case 27:
			{
				levelObjectiveText.text = "Target : " + 60 +
					" points\nBullets : " + 6;
				break;
			}
		case 28:
			{
				levelObjectiveText.text = "Target : " + 60 +
					" points\nBullets : " + 6;
				break;
			}
		case 29:
			{
				levelObjectiveText.text = "Target : " + 140 +
					" points\nBullets : " + 14;
				break;
			}
		case 30:
			{
				levelObjectiveText.text = "Target : " + 160 +
					" points\nBullets : " + 16;
				break;
			}
		// Any level outside 1 to 30 shows zeros plus the extra distance and target-type lines.
		default:
			{
				levelObjectiveText.text = "Target : " + 0 + " points" +
					"\nBullets : "+ 0 +
						"\nDistance: " + 0 + " meters" +
						"\nTarget Type : Static";
				break;
			}
		}
		print("swith "+currentLevel);
		descriptionPanel.SetActive(true);
	}

	/// <summary>
	/// CURRENT_TAB 0 shows the stages tab and 1 shows the store tab. Any other value leaves the
	/// sprites and panels as they were. The choice is kept in PlayerPrefs, so it persists between
	/// sessions.
	/// </summary>
	void displayPanelAsTab()
	{
		if(PlayerPrefs.GetInt("CURRENT_TAB",0) == 0)
		{
			// Display Level
			stagesTab.sprite = stageSelectedSprite;
			storeTab.sprite = storeUnSelectedSprite;
			
			stagesPanel.SetActive(true);
			storePanel.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("CURRENT_TAB",0) == 1)
		{
			// Display Store
			
			stagesTab.sprite = stageUnSelectedSprite;
			storeTab.sprite = storeSelectedSprite;

			
			stagesPanel.SetActive(false);
			storePanel.SetActive(true);
		}
	}
	
	public void onStageTabClick()
	{
		PlayerPrefs.SetInt("CURRENT_TAB",0);
		displayPanelAsTab();
	}
	
	public void onStoreTabClick()
	{
		PlayerPrefs.SetInt("CURRENT_TAB",1);
		displayPanelAsTab();
	}

	public void Icon2()
	{
		
		Application.OpenURL ("https://apps.example/details?id=com.example.gametwo");
	}

	public void onShareButtonClick()
	{
		SocialNetworks.ShareURL ("com.example.gameone","https://apps.example/details?id=com.example.gameone");
	}

	public void onLikeButtonClick()
	{
		

		Application.OpenURL ("https://social.example/example-developer/");
		
	}
	
	public void openMoreLink()
	{
		Application.OpenURL ("https://apps.example/developer?id=Example%20Developer&hl=en");
	}

	public void ad1Link()
	{
		Application.OpenURL ("https://apps.example/details?id=com.example.gamethree&hl=en");
	}

	/// <summary>
	/// GAME_SOUND 0 means off and 1 means on. It reads 0 when unset, though PrefsInitializer writes
	/// 1 on first launch.
	/// </summary>
	void setSoundButtonSprite()
	{
		if(PlayerPrefs.GetInt("GAME_SOUND",0) == 0)
		{
			soundButton.sprite = soundOffSprite;
		}
		else if(PlayerPrefs.GetInt("GAME_SOUND",0) == 1)
		{
			soundButton.sprite = soundOnSprite;
		}
	}
	
	public void onSoundButtonClick()
	{
		// Flips GAME_SOUND between 0 and 1 and refreshes the icon. Other stored values are left
		// untouched.
		if(PlayerPrefs.GetInt("GAME_SOUND",0) == 0)
		{
			PlayerPrefs.SetInt("GAME_SOUND",1);
			setSoundButtonSprite();
		}
		else if(PlayerPrefs.GetInt("GAME_SOUND",0) == 1)
		{
			PlayerPrefs.SetInt("GAME_SOUND",0);
			setSoundButtonSprite();
		}
	}

	/// <summary>
	/// Raises LEVEL_NO to at least 41 and never lowers a higher value. The level buttons only pick
	/// this up on the next Awake.
	/// </summary>
	public void levels()
	{
		if(PlayerPrefs.GetInt ("LEVEL_NO", 0) < 41) {
			PlayerPrefs.SetInt ("LEVEL_NO",41);
		}
	}
	public void showInterstitialAd()
	{
		// The flag is cleared even when ads are disabled, so a later call in the same run does
		// nothing.
		if(First_Time)
		{
			First_Time = false;
		if (PlayerPrefs.GetInt ("CAN_SHOW_ADS", 0) == 0)
		{
			AdsManager.Instance.ShowInterstitial ();
		}
		}
	}
	public void showRewardedVideo()
	{
        // Uses Unity Ads when an ad is ready and otherwise falls back to AdsManager's rewarded
        // video.
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {

                    Debug.Log(result.ToString());

                    // Only a fully watched video pays out; a skipped or failed video gives
                    // nothing.
                    if (result == ShowResult.Finished)
                    {

                        Debug.Log("Watched full Video . Result was :: " + result);

                        // Adds 1000 coins to the stored total. An unset total counts as 0.
                        PlayerPrefs.SetInt("TOTAL_COINS", PlayerPrefs.GetInt("TOTAL_COINS", 0) + 1000);

                    }
                    else
                    {
                        Debug.Log("No award given. Result was :: " + result);
                    }
                }
            };

            // A null placement shows the default Unity Ads placement.
            Advertisement.Show(null, options);
        }
        else
        {
            Debug.Log("UnityAD Failed to Fetch");
            AdsManager.Instance.ShowRewardBasedVideo();
        }
	}

	public void Unlock_Next()
	{
        if (Advertisement.IsReady())
        {
            var options = new ShowOptions
            {
                resultCallback = result =>
                {

                    Debug.Log(result.ToString());

                    if (result == ShowResult.Finished)
                    {

                        Debug.Log("Watched full Video . Result was :: " + result);
                        // Unlocks one more level. The GetInt call has no default, so an unset key
                        // is read as 0 and becomes 1.
                        PlayerPrefs.SetInt("LEVEL_NO", PlayerPrefs.GetInt("LEVEL_NO") + 1);
                        
                    }
                    else
                    {
                        Debug.Log("No award given. Result was :: " + result);
                    }
                }
            };

            Advertisement.Show(null, options);
        }
        else
        {
            Debug.Log("UnityAD Failed to Fetch");
            // With no ad ready, a short failure notice is shown instead of unlocking.
            FAil_Panel();

        }

    }

	public void FAil_Panel()
	{
		Fail_To_Vedio.SetActive (true);
		// Hides the notice again after 1.5 seconds. The method is found by name, so renaming
		// FAil_Panel_False breaks the call.
		Invoke ("FAil_Panel_False", 1.5f);
	}
	void FAil_Panel_False()
	{
		Fail_To_Vedio.SetActive (false);
	}
	/// <summary>
	/// Passes the product string straight to PurchaseHandler.
	/// </summary>
	public void Purchase(string Buy)
	{
		PurchaseHandler.instance.Purchase (Buy);
	}

	public void playButtonClickAudio()
	{
		// The click sound plays only while GAME_SOUND is 1.
		if(PlayerPrefs.GetInt("GAME_SOUND",0) == 1)
		{
			mAudioSource.PlayOneShot(buttonClickAudio,1f);
		}
	}
}
