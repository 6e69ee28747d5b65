// Stand-in for the AppLovin SDK: once started it fills every load; a show prints a line and uses
// the ad up; its events go by SendMessage to the object named in SetUnityAdListener.
using UnityEngine;

public static class AppLovin
{
    static string listenerName;
    static bool started, interstitial, rewarded;

    public static void SetUnityAdListener(string gameObjectName) => listenerName = gameObjectName;
    public static void SetSdkKey(string sdkKey) { }
    public static void InitializeSdk() { started = true; Debug.Log("[AppLovin] started"); }

    public static void PreloadInterstitial() => interstitial = started;
    public static bool HasPreloadedInterstitial() => interstitial;
    public static void ShowInterstitial()
    {
        if (!interstitial) return;
        interstitial = false;
        Debug.Log("[AppLovin] interstitial shown");
    }

    public static void LoadRewardedInterstitial()
    {
        if (!started) return;
        rewarded = true;
        Send("LOADEDREWARDED");
    }
    public static bool IsIncentInterstitialReady() => rewarded;
    public static void ShowRewardedInterstitial()
    {
        if (!rewarded) return;
        rewarded = false;
        Debug.Log("[AppLovin] rewarded video shown");
        Send("HIDDENREWARDED");
    }

    static void Send(string ev) => GameObject.Find(listenerName)?.SendMessage("onAppLovinEventReceived", ev);
    internal static void Reset() { started = interstitial = rewarded = false; listenerName = null; }
}
