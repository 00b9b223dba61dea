/*
 * Keeps the player's owned weapons in PlayerPrefs as a counter plus numbered slot keys holding
 * prefab names. GetInventory turns them back into GameObjects by matching those names against
 * every loaded AWeaponController. Initialization hands that array to the slide content before it
 * shows the inventory view.
 */
using UnityEngine;
using System;

public class A_Inventory : MonoBehaviour
{
    public GameObject InventoryObject;
    public GameObject Slides;
    public Btn_Buy btn_Buy;
    public AWeaponController[] allWeapons;

    public void Initialization()
    {
        Slides.GetComponent<ContentInitializer>().prefabs = GetInventory();
        InventoryObject.SetActive(true);
    }

    public void AddToInventory(GameObject prefab)
    {
        // The counter is raised before the slot is written, so slots are numbered from 1: after
        // two additions the keys are InventorySlot_1 and InventorySlot_2.
        PlayerPrefs.SetInt("InventoryCount", PlayerPrefs.GetInt("InventoryCount", 0) + 1);
        PlayerPrefs.SetString("InventorySlot_" + PlayerPrefs.GetInt("InventoryCount", 0), prefab.name);
    }

    public GameObject[] GetInventory()
    {
        GameObject[] inv = new GameObject[PlayerPrefs.GetInt("InventoryCount")];
        allWeapons = Resources.FindObjectsOfTypeAll(typeof(AWeaponController)) as AWeaponController[];
        for (int i = 0; i < inv.Length; i++)
        {
            foreach (var weapon in allWeapons)
            {
                // Slot key i + 1 fills array index i. If several weapons share a name, the last
                // match wins. A slot with no match stays null.
                if (weapon.gameObject.name == PlayerPrefs.GetString("InventorySlot_" + (i + 1), string.Empty))
                {
                    Debug.Log("Item Found");
                    inv[i] = weapon.gameObject;
                }
            }
        
        }
        return inv;
    }

    public void Btn_AddToInventoryInShop()
    {
        AddToInventory(btn_Buy.GetActiveContentObject().prefabs[btn_Buy.GetActiveContentObject().transform.parent.GetComponent<SliderMenu>().ActiveSlideIndex]);
        Debug.Log("Object " + btn_Buy.GetActiveContentObject().prefabs[btn_Buy.GetActiveContentObject().transform.parent.GetComponent<SliderMenu>().ActiveSlideIndex].name + " Added to Inventory");
    }

}
