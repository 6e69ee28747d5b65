// Stand-in for the Heyzap SDK: once started, a fetch makes an interstitial available; a show
// prints a line, uses it up and tells the display listener "show" then "hide".
namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;
        public static void Start(string publisherId, int options) { started = true; UnityEngine.Debug.Log("[Heyzap] started"); }
        public static void ShowMediationTestSuite() => UnityEngine.Debug.Log("[Heyzap] mediation test suite shown");
    }

    public static class HZInterstitialAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);
        static AdDisplayListener listener;
        static bool available;

        public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;
        public static void Fetch() => available = HeyzapAds.started;
        public static bool IsAvailable() => available;
        public static void Show()
        {
            if (!available) return;
            available = false;
            UnityEngine.Debug.Log("[Heyzap] interstitial shown");
            listener?.Invoke("show", "default");
            listener?.Invoke("hide", "default");
        }

        internal static void Reset() { available = HeyzapAds.started = false; listener = null; }
    }
}
