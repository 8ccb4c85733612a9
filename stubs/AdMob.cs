// Stand-in for the AdMob ad wrapper: no ad network; it says where an interstitial ad would show.
using System;
using UnityEngine;

public class AdMob : MonoBehaviour
{
    public static AdMob Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowInterstitialBanner()
    {
        Console.WriteLine("AdMob: an interstitial ad would show here.");
    }
}
