// Stand-ins for the three ad services, not the services themselves: no ad is shown, each call
// prints one line naming the ad that would show.
using System;

public class SA_Singleton<T> where T : new()
{
    public static T instance = new T();
}

public class UM_AdManager
{
    public void StartInterstitialAd()
    {
        Console.WriteLine("ad: UM_AdManager interstitial");
    }
}

public static class AdsManager
{
    public static void ShowAds()
    {
        Console.WriteLine("ad: AdsManager ads");
    }
}

namespace ChartboostSDK
{
    public enum CBLocation
    {
        Default
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("ad: Chartboost interstitial at " + location);
        }
    }
}
