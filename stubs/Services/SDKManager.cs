// Stand-in for the ad and billing services (plain stand-in; no ads, no network): billing always answers unpaid.
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}

public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialAd
    }

    public static bool rewardAdReady = true;

    // Replaceable only by a subclass (test code); the stand-in itself never bills.
    protected static SDKManager instance;

    static SDKManager()
    {
        Host.Resetting += () =>
        {
            rewardAdReady = true;
            instance = null;
        };
    }

    public static SDKManager Instance()
    {
        return instance ?? (instance = new SDKManager());
    }

    public bool IsRewardAdReady()
    {
        return rewardAdReady;
    }

    public void WatchRewardAd(SDKComponent c)
    {
        Debug.Log("SDK: reward ad");
        if (rewardAdReady)
            c.OnRewardAdCompleted();
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        Debug.Log("SDK: interstitial ad");
    }

    public virtual void BillItem(SDKComponent c, string key)
    {
        Debug.Log("SDK: bill " + key + " not paid");
    }
}

public class Unibiller
{
    protected static Unibiller instance;

    static Unibiller()
    {
        Host.Resetting += () => instance = null;
    }

    /// <summary>
    /// This always gives 0 unless a subclass instance has been set, unlike the billing library's
    /// Unibiller, which counts the item's recorded purchases.
    /// </summary>
    public static int GetPurchaseCount(string id)
    {
        return (instance ?? new Unibiller()).PurchaseCount(id);
    }

    protected virtual int PurchaseCount(string id)
    {
        return 0;
    }
}
