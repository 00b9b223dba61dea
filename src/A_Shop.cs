/*
 * Keeps the gold count in PlayerPrefs and shows it in the goldCount label. AddGold writes the new
 * amount and then calls Refresh, and the two-argument form also raises an income message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gold is kept in PlayerPrefs under "A_Shop_goldCount"; a negative amount spends it.
/// </summary>
public class A_Shop : MonoBehaviour
{
    public GameObject TopPanel;
    public GameObject shopPanel;
    public GameObject notEnoughtPanel;
    public Text goldCount;

    public void Start()
    {
        Refresh();
    }

    public void AddGold(int amount)
    {
        // A missing key reads as 0, and a stored 100 plus -30 stores 70.
        PlayerPrefs.SetInt("A_Shop_goldCount", PlayerPrefs.GetInt("A_Shop_goldCount", 0) + amount);
        Refresh();
    }

    public void AddGold(int amount, bool showMessage)
    {
        AddGold(amount);
        if (showMessage)
            GetComponent<A_Message>().ShowIncomeMessage("Income", "You got gold!", amount);
    }

    public void Refresh()
    {
        goldCount.text = PlayerPrefs.GetInt("A_Shop_goldCount", 0).ToString();
    }

    public void ShowNotEnoughtMessage()
    {
        notEnoughtPanel.SetActive(true);
    }
}
