// Stand-ins for the AdMob and Chartboost ad plug-ins, with only the members that the game's scripts
// call. Not their code, and no ad network is reached: loading makes an ad ready, showing logs it and
// uses it up.
using UnityEngine;

public class AdMob : MonoBehaviour
{
    bool interstitialReady;

    public void LoadInterstitialAd() { interstitialReady = true; }
    public bool IsInterstitialLoaded() { return interstitialReady; }

    public void ShowInterstitialAd()
    {
        interstitialReady = false;
        Debug.Log("AdMob interstitial shown");
    }
}

public static class AdChartboost
{
    static bool interstitialReady;

    public static void CacheInterstisials() { interstitialReady = true; }
    public static bool IsInterstisialsLoaded() { return interstitialReady; }

    public static void ShowInterstisials()
    {
        interstitialReady = false;
        Debug.Log("Chartboost interstitial shown");
    }

    public static void CacheLevelRewardVideo() { }
    public static void ShowLevelRewardVideo() { Debug.Log("Chartboost level reward video shown"); }
}
