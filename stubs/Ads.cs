// Stand-ins for the ad services, which are not rebuilt: they print which ad would be shown.
using UnityEngine;

public static class ShowAds
{
    public static void ShowInterstitial() => Debug.Log("Ad: interstitial");
    public static void ShowUnityadd() => Debug.Log("Ad: Unity ad");
    public static void ShowHeyzapp() => Debug.Log("Ad: Heyzap ad");
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        static bool loaded;

        public static void loadAd()
        {
            loaded = true;
            Debug.Log("StartApp: ad preloaded");
        }

        // Shows the preloaded ad and returns true; false when none is loaded.
        public static bool onBackPressed(string gameObjectName)
        {
            if (!loaded) return false;
            loaded = false;
            Debug.Log("StartApp: ad shown on back from " + gameObjectName);
            return true;
        }
    }
}
