// Stand-in for the AdMob plug-in (namespace admob): once initialized it fills every load; a show
// prints a line, uses the ad up and raises the plug-in's events; banners are kept by name.
using System.Collections.Generic;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded", onAdFailedToLoad = "onAdFailedToLoad", onAdOpened = "onAdOpened",
            onAdClosed = "onAdClosed", onRewardedVideoStarted = "onRewardedVideoStarted", onRewarded = "onRewarded";
    }

    public class AdSize
    {
        public readonly int width, height;
        public AdSize(int width, int height) { this.width = width; this.height = height; }
        public static readonly AdSize Banner = new AdSize(320, 50), SmartBanner = new AdSize(-1, -2);
    }

    public class Admob
    {
        static Admob instance;
        bool started, interstitialReady, rewardedReady;
        /// <summary>The named banners on screen.</summary>
        public readonly SortedSet<string> banners = new SortedSet<string>();
        public event AdmobEventHandler interstitialEventHandler, rewardedVideoEventHandler;

        public static Admob Instance() => instance ??= new Admob();
        internal static void Reset() => instance = null;

        public void initAdmob(string bannerId, string interstitialId) { started = true; UnityEngine.Debug.Log("[AdMob] started"); }
        /// <summary>
        /// A load here is ready at once whenever initAdmob has run, and it raises neither
        /// onAdLoaded nor onAdFailedToLoad, whereas the real plug-in loads over the network and
        /// reports the outcome through its events.
        /// </summary>
        public void loadInterstitial() => interstitialReady = started;
        public bool isInterstitialReady() => interstitialReady;
        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            UnityEngine.Debug.Log("[AdMob] interstitial shown");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdOpened, "");
            interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
        }

        public void loadRewardedVideo(string id) => rewardedReady = started;
        public bool isRewardedVideoReady() => rewardedReady;
        public void showRewardedVideo()
        {
            if (!rewardedReady) return;
            rewardedReady = false;
            UnityEngine.Debug.Log("[AdMob] rewarded video shown");
            foreach (var e in new[] { AdmobEvent.onAdOpened, AdmobEvent.onRewardedVideoStarted, AdmobEvent.onRewarded, AdmobEvent.onAdClosed })
                rewardedVideoEventHandler?.Invoke(e, "");
        }

        /// <summary>
        /// Size, position and margin are ignored here; only the name is recorded.
        /// </summary>
        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName) => Show(instanceName);
        public void removeBanner(string instanceName) => Remove(instanceName);
        public void showNativeBannerRelative(AdSize size, int position, int marginY, string nativeID, string instanceName) => Show(instanceName);
        public void removeNativeBanner(string instanceName) => Remove(instanceName);

        void Show(string name) { if (started && banners.Add(name)) UnityEngine.Debug.Log("[AdMob] " + name + " shown"); }
        void Remove(string name) { if (banners.Remove(name)) UnityEngine.Debug.Log("[AdMob] " + name + " hidden"); }
    }
}
