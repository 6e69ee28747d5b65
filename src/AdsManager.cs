/*
 * Wraps four ad networks (AdMob, Unity Ads, Heyzap and AppLovin) behind one component that
 * survives scene loads. Awake makes the first instance the singleton and registers the Heyzap
 * interstitial listener. Start then initializes every network from inspector values. AdMob goes
 * first because the rewarded-video and native-ad setup calls use the Admob object it creates. Game
 * code calls the Show methods, several of which try networks in a fixed order and fall back to the
 * AdMob interstitial. Rewards reach the game through the Heyzap listener, which writes coins and
 * flags to PlayerPrefs and clears flags on GamePlayManager.
 */
using System;
using admob;
using UnityEngine;
using Heyzap;
using Facebook.Unity;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Holds the one surviving instance; Awake sets it, or the Instance getter does if Instance is
    /// read before any Awake runs.
    /// </summary>
    static AdsManager _instance;

    Admob ad;
    int bannerAdPos;
    bool showAdmobInsterstitial;
    public static PurchaseHandler instance;
    bool isSmartBanner;

    /// <summary>
    /// Kept so that ShowRewardBasedVideo can re-request the same ad unit after a failed show.
    /// </summary>
    string rewardedVideoID;
    /// <summary>
    /// Native ad settings stored by initNativeAds, so showNativeAds can redisplay with the same
    /// size, position and ID.
    /// </summary>
    string nativeAdID;
    int nativeHeight;
    int nativewidth;
    int nativeAdPos;

    // Set in the splash scene's inspector; Start starts every network with them.
    public string admobBannerID, admobInterstitialID, admobRewardedID, admobNativeID;
    public int bannerPosition, nativeAdWidth, nativeAdHeight, nativeAdPosition;
    public bool smartBanner;
    public string unityGameID, heyzapPublisherID, appLovinSdkKey;
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Lazy lookup for callers that run before Awake; the found object is also marked
                // to survive scene loads.
                _instance = (AdsManager)FindObjectOfType(typeof(AdsManager));

                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Runs on every instance before the duplicate check, so each instance registers its own
        // listener field.
        Heyzap.HZInterstitialAd.SetDisplayListener(listener);

        if (_instance == null)
        {
            //If I am the first instance, make me the Singleton
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// Handles only the "show" state. If a reward is pending, it adds 500 coins to TOTAL_COINS, for
    /// example 1200 becomes 1700. It then turns one pending flag into a PlayerPrefs value and
    /// clears the flag, so each flag is consumed by a single show.
    /// </summary>
    Heyzap.HZInterstitialAd.AdDisplayListener listener = new HZInterstitialAd.AdDisplayListener((adState, adTag) => {

        
         if (adState.Equals("show"))
         {
             if (GamePlayManager.Instance.rewarded == true)
             {
                 PlayerPrefs.SetInt("TOTAL_COINS", PlayerPrefs.GetInt("TOTAL_COINS", 0) + 500);
                 GamePlayManager.Instance.Positsionbool = false;
                 GamePlayManager.Instance.rewarded = false;
             }


             // The reward branch above clears Positsionbool, so a rewarded show never also sets
             // Position_is; it can still set Stop_spinner when rotationbool is true.
             if (GamePlayManager.Instance.Positsionbool == true)
             {
                 PlayerPrefs.SetInt("Position_is", 1);
                 GamePlayManager.Instance.Positsionbool = false;
             }
             else if (GamePlayManager.Instance.rotationbool == true)
             {
                 PlayerPrefs.SetInt("Stop_spinner", 1);
                 GamePlayManager.Instance.rotationbool = false;
             }


         }
         if (adState.Equals("hide"))
         {

         }
         if (adState.Equals("click"))
         {

         }
         if (adState.Equals("failed"))
         {

         }
         if (adState.Equals("available"))
         {

         }
         if (adState.Equals("fetch_failed"))
         {

         }
         if (adState.Equals("audio_starting"))
         {
            
         }
         if (adState.Equals("audio_finished"))
         {
            
         }


     });
    void Start()
    {
        // Passes this game object's name to AppLovin as its listener.
        AppLovin.SetUnityAdListener(gameObject.name);
        // Must come before the next two calls, which use the Admob object that initAdmob assigns.
        initAdmob(admobBannerID, admobInterstitialID, bannerPosition, smartBanner);
        RequestRewardBasedVideo(admobRewardedID);
        initNativeAds(admobNativeID, nativeAdWidth, nativeAdHeight, nativeAdPosition);
        InitUnityadd(unityGameID);
        InitHeyzap(heyzapPublisherID);
        InitAppLovin(appLovinSdkKey);
        LoadAppLovin();
    }
    public void initAdmob(string bannerId, string IntlId, int tempBannerPos, bool tempSmartBool)
    {
        // If either ID is null or empty, nothing is set up and ad keeps its previous value.
        if (bannerId != null && bannerId != string.Empty && IntlId != null && IntlId != string.Empty)
        {
            bannerAdPos = tempBannerPos;
            isSmartBanner = tempSmartBool;

            ad = Admob.Instance();
            // Handlers are attached before initialization and the first load, so events from that
            // first load are received.
            ad.interstitialEventHandler += onInterstitialEvent;
            ad.rewardedVideoEventHandler += onRewardedVideoEvent;

            ad.initAdmob(bannerId, IntlId);
            // Preloading lets the first ShowInterstitial show immediately instead of only starting
            // a load.
            ad.loadInterstitial();
            Debug.Log("admob inited -------------");


        }
    }
    public void InitAppLovin(string sdk_key)
        {
        // Every AppLovin call is gated on Removeads. An unset key reads as 0, so AppLovin ads run
        // until the flag is stored as nonzero.
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AppLovin.SetSdkKey(sdk_key);
        AppLovin.InitializeSdk();
        }
        }

    public void LoadApLovinRewardedVideo()
    {
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AppLovin.LoadRewardedInterstitial();
        }
    }
    public void ShowApLovinRewardedVideo()
    {
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            // When nothing is ready, this call only starts a load, so a later call can show the
            // ad.
            if (AppLovin.IsIncentInterstitialReady()) AppLovin.ShowRewardedInterstitial();
            else AppLovin.LoadRewardedInterstitial();
        }
    }
    public void LoadAppLovin()
    {
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AppLovin.PreloadInterstitial();
        }
    }
    public void ShowAppLovin()
    {
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                // The next interstitial is preloaded right after showing, so the following call
                // finds one ready.
                AppLovin.PreloadInterstitial();
            }
        }
    }
    public void ShowBanner()
    {
        // The same "defaultBanner" tag is used by HideBanner, so showing again targets the same
        // banner slot.
        if (isSmartBanner)
        {
            ad.showBannerRelative(AdSize.SmartBanner, bannerAdPos, 0,"defaultBanner");
        }
        else
        {
             ad.showBannerRelative(AdSize.Banner, bannerAdPos, 0, "defaultBanner");
        }
    }

    public void HideBanner()
    {
        ad.removeBanner("defaultBanner");
    }
    public void ShowInterstitial()
    {
        // A call made while not ready only starts a load; the caller gets no ad this time.
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
        }
        else
        {
            ad.loadInterstitial();
        }
    }

    public void RequestRewardBasedVideo(string rewardedID)
    {
        ad.loadRewardedVideo(rewardedID);
        rewardedVideoID = rewardedID;
    }

    public void ShowRewardBasedVideo()
    {
        if (ad.isRewardedVideoReady())
        {
            ad.showRewardedVideo();
        }
        else
        {
            // The failure UI depends on the active scene: the "3_GamePlay" scene notifies
            // GamePlayManager, and any other scene notifies MenuManager.
            if (Application.loadedLevelName == "3_GamePlay")
            {
                GamePlayManager.Instance.Fail_To_Vedio();
            }
            else
            {
                MenuManager.Instance.FAil_Panel();
            }
            // Reloads with the ID stored by RequestRewardBasedVideo, so a later attempt can
            // succeed.
            ad.loadRewardedVideo(rewardedVideoID);
        }
    }
    void onRewardedVideoEvent(string eventName, string msg)
    {
        // An AdMob reward only logs here; coins are granted through the Heyzap listener path.
        if (eventName == AdmobEvent.onRewarded)
        {
            print("Herheree");
        }
        else if (eventName == AdmobEvent.onRewardedVideoStarted)
        {

        }
        else if (eventName == AdmobEvent.onAdFailedToLoad)
        {
        
        }
        else if (eventName == AdmobEvent.onAdLoaded)
        {
          
        }
        else if (eventName == AdmobEvent.onAdOpened)
        {
           
        }
        else if (eventName == AdmobEvent.onAdClosed)
        {

        }
    }


    void onInterstitialEvent(string eventName, string msg)
    {
        // Loads a fresh interstitial as soon as one closes, keeping one ready for the next
        // ShowInterstitial.
        if (eventName == AdmobEvent.onAdClosed)
        {
            ad.loadInterstitial();
        }
    }

    public void initNativeAds(string nativeID, int width, int height, int nativePos)
    {
        if (nativeID != string.Empty && nativeID != null)
        {
            nativeAdID = nativeID;
            nativeHeight = height;
            nativewidth = width;
            nativeAdPos = nativePos;
            // The native banner is created and then removed at once, which records its settings
            // without leaving it on screen until showNativeAds is called.
            ad.showNativeBannerRelative(new AdSize(nativewidth, nativeHeight), nativeAdPos, 0, nativeAdID, "defaultNativeBanner");
            hideNativeAd();

        }
    }

    public void showNativeAds()
    {
        ad.showNativeBannerRelative(new AdSize(nativewidth, nativeHeight), nativeAdPos, 0, nativeAdID, "defaultNativeBanner");
    }
    public void hideNativeAd()
    {
        ad.removeNativeBanner("defaultNativeBanner");
    }

    //Unity//

    public void InitUnityadd(string _unityid)
    {
        // Skips initialization when Unity Ads already reports it is initialized.
        if (!UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(_unityid);
        }
    }

    public void ShowUnityADS()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    



    //------ heyzap

    public void InitHeyzap(string heyzapAD)
    {
        // Fetches straight after starting, so the listener and IsAvailable checks have an ad to
        // work with.
        HeyzapAds.Start(heyzapAD, HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.Fetch();
    }

    public void heyzapShow()
    {
        HZInterstitialAd.Show();
        // Refetches after each show, so the next show has an ad.
        HZInterstitialAd.Fetch();
    }

    public void showTestSuite()
    {
        HeyzapAds.ShowMediationTestSuite();
    }
    public void QuitFailHeyzappUnityApplovin()
    {

        // Fallback order is Heyzap, then Unity Ads, then the AdMob interstitial, which loads
        // instead of showing when not ready.
        if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowInterstitial();
        }
    }
    public void MYQuitFailHeyzappUnityApplovin()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            AppLovin.ShowInterstitial();
        }
        else if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }
    public void PauseUnityHeyzappApplovin()
    {

        // Same idea with a different order: Unity Ads, then Heyzap, then AdMob.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else if (HZInterstitialAd.IsAvailable())
        {
            HZInterstitialAd.Show();
        }
        else
        {
            ShowInterstitial();
        }
        
    }
    public void CompUnityApplovinAdmob()
    {
        // Two-step fallback from Unity Ads to the AdMob interstitial; showUnityAdmob below does
        // the same.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowInterstitial();
        }

    }

    public void showUnityAdmob()
    {

        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowInterstitial();
        }
    }

    public void showUnity()
    {

        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
     }

    public void showHeyzap()
    {
        if (HZInterstitialAd.IsAvailable())
        {
            heyzapShow();
        }
    }

    public void showRewardedUnity()
    {
        // Checks readiness here and again inside ShowRewardedUnityADS, so only a ready ad reaches
        // the show call.
        if (Advertisement.IsReady())
        {
            ShowRewardedUnityADS();
        }

    }
  
    //Show rewarded UNity video
    public void ShowRewardedUnityADS()
    {
        if (Advertisement.IsReady())
        {
            // Uses the "rewardedVideo" placement. The callback only logs whether the video
            // finished and grants nothing.
            Advertisement.Show("rewardedVideo", new ShowOptions
            {
                resultCallback = result =>
                {
                    Debug.Log(result.ToString());

                    // Based Rewared Function
                    if (result == ShowResult.Finished)
                    {
                        Debug.Log("Watched full Video . Result was :: " + result);
                    }
                    else
                    {
                        Debug.Log("No award given. Result was :: " + result);
                    }


                }
            });
        }
        else
        {
            Debug.Log("UnityAD Failed to Fetch");
        }
    }



  
    private void onAppLovinEventReceived(string ev)
    {
        // For an event like "REWARDAPPROVEDINFO|10|coins", splitting on '|' gives three parts: the
        // quantity 10 parses to 10.0, and "coins" becomes the currency. A string with fewer than
        // three parts would make the index access throw.
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // The format should be "REWARDAPPROVEDINFO|quantity|currency"
            char[] separator = { '|' };
            String[] split = ev.Split(separator);
            double revenue = Double.Parse(split[1]);
            string currency = split[2];
        }
        else if (ev.Contains("LOADEDREWARDED"))
        {

        }
        else if (ev.Contains("LOADREWARDEDFAILED"))
        {

        }
        else if (ev.Contains("HIDDENREWARDED"))
        {
            // Once a rewarded ad is hidden, another one is loaded so ShowApLovinRewardedVideo can
            // show it next time.
            LoadApLovinRewardedVideo();
        }
    }
}
