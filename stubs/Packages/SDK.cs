// Stand-ins for the ad, billing, store, rating and analytics services, plain: each logs what it was
// asked. Billing answers unpaid and no reward ad is ready, unless a test's own call sets them.
using System;
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
    public virtual void OnRewardAdCompleted() { }
}

public class SDKManager
{
    public enum InterstitialAdsType { InterstitialHouseAd }

    static readonly SDKManager instance = new SDKManager();

    // Only tests set these: a purchase that pays, and a reward ad that is ready.
    public bool billingPaysForTest;
    public bool rewardAdReadyForTest;

    public static SDKManager Instance() { return instance; }

    public void ShowInterstitialAds(InterstitialAdsType type) { Debug.Log("SDK: interstitial " + type); }
    public void CloseAdMobeInterstitialAllTheTime() { Debug.Log("SDK: interstitials closed"); }
    public bool IsRewardAdReady() { return rewardAdReadyForTest; }

    public void WatchRewardAd(SDKComponent listener)
    {
        Debug.Log("SDK: reward ad " + (rewardAdReadyForTest ? "shown" : "not ready"));
        if (rewardAdReadyForTest) listener.OnRewardAdCompleted();
    }

    public void BillItem(SDKComponent listener, string itemKey)
    {
        Debug.Log("SDK: bill " + itemKey + (billingPaysForTest ? ": paid" : ": not paid"));
        if (billingPaysForTest) listener.BuySucceeded();
    }
}

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " " + eventAction);
    }
}

public class RatemeLevelHandler
{
    static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance() { return instance; }

    // No rating prompt here: the level is noted and then goes on.
    public void CompleteLevel(string level, Action then)
    {
        Debug.Log("Rateme: level " + level + " complete");
        then();
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool publisherPage, string from) { Debug.Log("Store: more games from " + from); }
}
