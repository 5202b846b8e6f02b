using UnityEngine;

// The ad networks (AdMob, PlayHaven) are not rebuilt: each call logs the ad it would show, and none once ads are removed.
public static class AdManager
{
    public static bool AdsRemoved
    {
        get
        {
            return PreferenceManager.getIsAdsRemoved();
        }
        set
        {
            if (value)
            {
                PreferenceManager.SaveIsAdsRemoved();
            }
        }
    }

    static void show(string ad)
    {
        if (!AdsRemoved)
        {
            Debug.Log("Ad shown: " + ad);
        }
    }

    public static void showAdmob()
    {
        show("AdMob banner");
    }

    public static void hideAdmob()
    {
        Debug.Log("AdMob banner hidden");
    }

    public static void ShowPHContent(string placement)
    {
        show("PlayHaven " + placement);
    }

    public static void ShowAdmonInterstitial()
    {
        show("AdMob interstitial");
    }
}
