// Stand-in for the ad service: writes a line saying which ad was shown.
using System;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void ShowAd()
    {
        Console.WriteLine("Ad: video");
    }

    public void ShowInterstitial()
    {
        Console.WriteLine("Ad: interstitial");
    }
}
