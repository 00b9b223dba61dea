/*
 * Grants gold for in-app purchases and, for the non-consumable, saves a "RemoveAds" flag in
 * PlayerPrefs and removes the ad objects and the matching shop entry. Start applies the saved
 * flag, schedules LateCheck and subscribes to PurchaseManager's static purchase events. OnDestroy
 * removes those handlers. RemoveAllAds is reached from Start, LateCheck and the non-consumable
 * handler. It needs the main camera to carry an A_Shop whose shopPanel has an A_ShopButtons with
 * an IAPPanel holding a "3800" child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class A_ShopIAPFunction : MonoBehaviour
{
    public A_RemoteSettingsController remoteSettingsController;
    public GameObject[] adsObjects;

    private void Start()
    {
        // Invoke finds LateCheck by its name string and runs it 5 seconds later, so renaming the
        // method silently stops the check.
        Invoke("LateCheck", 5f);
        if(PlayerPrefs.GetInt("RemoveAds", 0) == 1)
        {
            RemoveAllAds();
        }

        // These are static events, so each subscription must be removed in OnDestroy or a
        // destroyed instance keeps receiving purchases.
        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.OnPurchaseConsumable += PurchaseManager_OnPurchaseConsumable;
    }

    private void OnDestroy()
    {
        PurchaseManager.OnPurchaseNonConsumable -= PurchaseManager_OnPurchaseNonConsumable;
        PurchaseManager.OnPurchaseConsumable -= PurchaseManager_OnPurchaseConsumable;
    }

    public void LateCheck()
    {
        // Skipped once the flag is set, so RemoveAllAds is not repeated for a player who is
        // already ad-free.
        if (PlayerPrefs.GetInt("RemoveAds", 0) != 1 && PurchaseManager.CheckBuyState("remove_ads_3800gold"))
        {
            PlayerPrefs.SetInt("RemoveAds", 1);
            RemoveAllAds();
        }
    }

    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        Debug.Log("You purchare " + args.purchasedProduct.definition.id);
        // Every non-consumable purchase sets the flag and adds 3800 gold, whatever its product id.
        PlayerPrefs.SetInt("RemoveAds", 1);
        Camera.main.GetComponent<A_Shop>().AddGold(3800, true);
        RemoveAllAds();
    }

    private void PurchaseManager_OnPurchaseConsumable(PurchaseEventArgs args)
    {
        // Each id check stands alone, and any other id grants nothing.
        if (args.purchasedProduct.definition.id == "650gold")
        {
            Debug.Log("You purchare " + args.purchasedProduct.definition.id);
            Camera.main.GetComponent<A_Shop>().AddGold(650, true);
        }
        if (args.purchasedProduct.definition.id == "1700gold")
        {
            Debug.Log("You purchare " + args.purchasedProduct.definition.id);
            Camera.main.GetComponent<A_Shop>().AddGold(1700, true);
        }
    }

    public void RemoveAllAds()
    {

        // If remoteSettingsController is not assigned, this throws before any ad object is
        // destroyed.
        remoteSettingsController.Off();

        foreach (var ads in adsObjects)
        {
            // Null entries are skipped, so unassigned slots in adsObjects do no harm.
            if(ads != null)
            {
                Destroy(ads);
            }
        }
        // Each Find returns null for a missing child, which then throws at .gameObject and leaves
        // the panel half updated.
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").Find("Costs").gameObject.SetActive(false);
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").Find("USD").gameObject.SetActive(false);
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").Find("Gold").gameObject.SetActive(false);
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").Find("RemoveAdsTxt").gameObject.SetActive(false);
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("noIAP").gameObject.SetActive(false);

        // Shows the "done" mark and disables the button so the entry cannot be bought again.
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").Find("done").gameObject.SetActive(true);
        Camera.main.GetComponent<A_Shop>().shopPanel.GetComponent<A_ShopButtons>().IAPPanel.transform.Find("3800").GetComponent<Button>().enabled = false;
    }
}
