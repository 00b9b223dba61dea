// Stand-in for the ad service (interstitials, banners and rewarded videos): nothing is fetched or
// shown; each ad prints one line, and a rewarded video counts as watched to the end.
using System;
using UnityEngine;

public interface IADManager { }

public class MAdController : MonoBehaviour, IADManager
{
    public enum ADProvider { AdMob, UnityAD }
    public enum AdPosition { Top, Bottom }

    public AdPosition defaultBannerPosition;

    public void ShowInterstitial(ADProvider provider) { Host.Print("ad: " + provider + " interstitial"); }
    public void ShowInterstitial(bool anyProvider) { Host.Print("ad: interstitial"); }
    public void ShowBanner() { Host.Print("ad: banner at " + defaultBannerPosition); }
}

public class MADProvider : MonoBehaviour
{
    public IADManager adManager;

    void Start() { adManager = FindObjectOfType<MAdController>(); }

    public void ShowRewardedAD(Action onSuccess)
    {
        Host.Print("ad: rewarded video plays");
        onSuccess();
    }
}
