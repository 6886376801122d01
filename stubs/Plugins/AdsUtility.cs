// Stands in for the ad service: it prints what it would show. A rewarded video plays to its end
// at once and pays its listener. Removing ads is stored under the "RemoveAds" pref.
using UnityEngine;

public enum BigBannerPosition { Left }

public interface RewardedVideoListenrer
{
    void RewardedVideoComplete();
}

public static class AdsUtility
{
    static void Show(string what)
    {
        if (!areAdsRemoved()) Debug.Log("[ads] " + what);
    }

    public static void showAd(bool rewarded) { Show("interstitial"); }
    public static void showExitAd() { Debug.Log("[ads] exit interstitial"); }
    public static void hideBanner() { Debug.Log("[ads] banner hidden"); }
    public static void showBigBanner(BigBannerPosition position) { Show("big banner " + position); }
    public static void hideBigBanner() { Debug.Log("[ads] big banner hidden"); }
    public static void openRateApp() { Debug.Log("[ads] rate app page"); }

    public static void showRewardedVideo(RewardedVideoListenrer listener)
    {
        Debug.Log("[ads] rewarded video watched");
        listener.RewardedVideoComplete();
    }

    public static void removeAds() { PlayerPrefs.SetInt("RemoveAds", 1); }
    public static bool areAdsRemoved() { return PlayerPrefs.GetInt("RemoveAds", 0) == 1; }
}
