// Stand-ins for outside code the game's scripts name: the Facebook SDK (only its namespace is
// used), the billing plug-in (PurchaseHandler: nothing is ever paid), the phone's share sheet
// (SocialNetworks), the standard first-person controllers and the effect pack's EffectSettings.
using UnityEngine;

namespace Facebook.Unity { internal static class Placeholder { } }

/// <summary>The billing stand-in: every purchase answers unpaid and grants nothing.</summary>
public class PurchaseHandler
{
    public static PurchaseHandler instance = new PurchaseHandler();
    public void Purchase(string productId) => Debug.Log("[Billing] " + productId + ": not paid, nothing granted");
}

public static class SocialNetworks
{
    public static void ShareURL(string appId, string url) => Debug.Log("[Share] " + appId + ": " + url);
}

public class FPSInputController : MonoBehaviour { }
public class FPSInputControllerMobile : MonoBehaviour { }

public class CollisionInfo { }

public class EffectSettings : MonoBehaviour
{
    /// <summary>How many collisions it was sent.</summary>
    public int collisions;
    public void OnCollisionHandler(CollisionInfo info) => collisions++;
}
