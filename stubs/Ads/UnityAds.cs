// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): once initialized it is always
// ready; a show prints a line, and a rewarded show reports its result to the callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool isInitialized;
        /// <summary>What a show reports to its callback; only a test sets it, the game never does.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId) { isInitialized = true; Debug.Log("[Unity Ads] started: " + gameId); }
        public static bool IsReady() => isInitialized;
        public static void Show() { if (isInitialized) Debug.Log("[Unity Ads] video shown"); }
        public static void Show(string placementId, ShowOptions options)
        {
            if (isInitialized) Debug.Log("[Unity Ads] " + (placementId ?? "video") + " shown");
            options?.resultCallback?.Invoke(isInitialized ? result : ShowResult.Failed);
        }

        internal static void Reset() { isInitialized = false; result = ShowResult.Finished; }
    }
}
