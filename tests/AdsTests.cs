/*
 * Drives the game's ad manager through its show and hide calls and checks the results in the
 * banner list, in PlayerPrefs and in the lines the ad networks log, which Shown counts. Each test
 * stages a level or boots the game through Play, then calls AdsManager.Instance in a fixed order,
 * because the expected network for a call depends on the calls and Heyzap fetches before it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play
{
    /// <summary>
    /// Counts the copies of network in one Said result: each copy removed shortens the text by
    /// network.Length, so text holding the phrase twice shrinks by twice that length and gives 2.
    /// Each call to Shown calls Said once.
    /// </summary>
    int Shown(string network) { var said = Said(); return (said.Length - said.Replace(network, "").Length) / network.Length; }

    [Fact]
    public void AdNetworksShowBannersAndInterstitials()
    {
        Stage(1);
        var ads = AdsManager.Instance;
        var banners = admob.Admob.Instance().banners;
        ads.HideBanner();
        Assert.DoesNotContain("defaultBanner", banners);
        ads.ShowBanner();
        ads.showNativeAds();
        Assert.Equal(new[] { "defaultBanner", "defaultNativeBanner" }, banners);
        ads.hideNativeAd();
        Assert.DoesNotContain("defaultNativeBanner", banners);
        // The result is dropped; the counts below come from later Said calls.
        Said();
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Assert.Equal(2, Shown("[AdMob] interstitial shown"));
        ads.ShowAppLovin();
        ads.ShowAppLovin();
        Assert.Equal(2, Shown("[AppLovin] interstitial shown"));
        ads.ShowApLovinRewardedVideo();
        ads.ShowApLovinRewardedVideo();
        // Two calls but one rewarded showing expected, while the next line still expects AppLovin
        // to report an incentivised ad ready.
        Assert.Equal(1, Shown("[AppLovin] rewarded video shown"));
        Assert.True(AppLovin.IsIncentInterstitialReady());
        ads.showTestSuite();
        ads.ShowUnityADS();
        ads.showUnity();
        ads.showRewardedUnity();
        var said = Said();
        Assert.Contains("[Heyzap] mediation test suite shown", said);
        Assert.Contains("[Unity Ads] rewardedVideo shown", said);
        Assert.Contains("Watched full Video", said);
    }

    [Fact]
    public void FallbackOrdersSkipNetworksWithNothingReady()
    {
        Stage(1);
        var ads = AdsManager.Instance;
        Said();
        ads.QuitFailHeyzappUnityApplovin();
        Assert.Equal(1, Shown("[Heyzap] interstitial shown"));
        ads.QuitFailHeyzappUnityApplovin();
        // The same call twice: the test expects Heyzap the first time and Unity Ads the second.
        Assert.Equal(1, Shown("[Unity Ads] video shown"));
        ads.MYQuitFailHeyzappUnityApplovin();
        Assert.Equal(1, Shown("[AppLovin] interstitial shown"));
        ads.showHeyzap();
        Assert.Equal(0, Shown("[Heyzap]"));

        // With Unity Ads marked uninitialised, the next three calls together are expected to show
        // AdMob three times.
        Advertisement.isInitialized = false;
        ads.QuitFailHeyzappUnityApplovin();
        ads.CompUnityApplovinAdmob();
        ads.showUnityAdmob();
        Assert.Equal(3, Shown("[AdMob] interstitial shown"));
        Heyzap.HZInterstitialAd.Fetch();
        ads.PauseUnityHeyzappApplovin();
        ads.PauseUnityHeyzappApplovin();
        var said = Said();
        Assert.Contains("[Heyzap] interstitial shown", said);
        Assert.Contains("[AdMob] interstitial shown", said);
        Heyzap.HZInterstitialAd.Fetch();
        ads.MYQuitFailHeyzappUnityApplovin();
        Assert.Equal(1, Shown("[Heyzap] interstitial shown"));
        Heyzap.HZInterstitialAd.Fetch();
        ads.heyzapShow();
        ads.showHeyzap();
        Assert.Equal(2, Shown("[Heyzap] interstitial shown"));
    }

    [Fact]
    public void HeyzapListenerPaysOneRewardAShowAndPositionWinsOverRotation()
    {
        Stage(1);
        gm.rewarded = true;
        AdsManager.Instance.showHeyzap();
        Heyzap.HZInterstitialAd.Fetch();
        AdsManager.Instance.showHeyzap();
        Assert.Equal(500, Pref("TOTAL_COINS"));
        gm.Positsionbool = gm.rotationbool = true;
        AdsManager.Instance.showHeyzap();
        // With both flags set, the test expects Position_is to be paid and Stop_spinner left at 0;
        // only the following call pays Stop_spinner.
        Assert.Equal((1, 0), (Pref("Position_is"), Pref("Stop_spinner")));
        AdsManager.Instance.showHeyzap();
        Assert.Equal(1, Pref("Stop_spinner"));
    }

    [Fact]
    public void RemoveadsKeepsAppLovinStoppedAndHidden()
    {
        Boot(toMenu: false);
        PlayerPrefs.SetInt("Removeads", 1);
        // A frame runs between setting Removeads and the AppLovin calls, and no [AppLovin] line
        // may appear after them.
        Engine.Frame();
        AdsManager.Instance.ShowAppLovin();
        AdsManager.Instance.ShowApLovinRewardedVideo();
        Assert.DoesNotContain("[AppLovin]", Said());
    }
}
