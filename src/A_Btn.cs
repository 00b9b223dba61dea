/*
 * Runs a configurable set of UI actions when a button is pressed: switching objects off,
 * destroying others, switching more on, hiding the current weapon, showing an interstitial ad on a
 * shared count and hiding the top panel. While the info mode flag is set, the press only closes
 * the info display and none of those actions run.
 */
using UnityEngine;

public class A_Btn : MonoBehaviour
{
    public bool onlyAdmob;
    public bool onlyUnity;
    public GameObject[] needToOffObjs;
    public GameObject[] needToDestroyObjs;
    public GameObject[] needToOnObjs;
    public bool offCurrentWeapon;
    public bool showAd;
    [Space]
    public bool hideTopPanel;

    /// <summary>
    /// Shared by every button instance, so the ad frequency counts presses across all of them
    /// rather than per button.
    /// </summary>
    public static int adsCounter;

    public void Btn()
    {
        if (!InfoController.infoMode)
        {
            // Objects are switched off, then destroyed, then switched on, so an object listed in
            // both the off and on arrays ends up active.
            foreach (GameObject _obj in needToOffObjs)
            {
                _obj.SetActive(false);
            }
            foreach (GameObject _obj in needToDestroyObjs)
            {
                Destroy(_obj);
            }
            foreach (GameObject _obj in needToOnObjs)
            {
                _obj.SetActive(true);
            }
            if (offCurrentWeapon)
            {
                AWeaponController.CurrentWeapon.SetActive(false);
            }
            if (showAd && PlayerPrefs.GetInt("RemoveAds", 0) == 0)
            {                
                adsCounter++;
                // Shows an ad on every Nth counted press, where N comes from remote settings with
                // 2 as the fallback; with N = 2 the 2nd, 4th and 6th presses show one. Presses are
                // counted only while ads aren't removed.
                if (adsCounter % RemoteSettings.GetInt("AdsFrequency", 2) == 0)
                {
                    // onlyAdmob wins if both flags are set; with neither set, the bool overload
                    // lets the controller choose the provider.
                    if (onlyAdmob)
                    {
                        FindObjectOfType<MAdController>().ShowInterstitial(MAdController.ADProvider.AdMob);
                    }
                    else if (onlyUnity)
                    {
                        FindObjectOfType<MAdController>().ShowInterstitial(MAdController.ADProvider.UnityAD);
                    }
                    else
                    {
                        FindObjectOfType<MAdController>().ShowInterstitial(true);
                    }
                }
            }
            if (hideTopPanel)
            {
                Camera.main.GetComponent<A_Shop>().TopPanel.GetComponent<Animation>().Play("Disappear");
            }
        }
        else
        {
            Camera.main.GetComponent<GameController>().infoController.HideInfo();
        }
    }
}
