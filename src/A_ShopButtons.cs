/*
 * Holds the IAP panel and shows a no-internet notice through the camera's A_Message.
 */
using UnityEngine;

public class A_ShopButtons : MonoBehaviour
{
    public GameObject IAPPanel;

    public void ShowNoInternetMessage()
    {
        Camera.main.GetComponent<A_Message>().ShowIncomeMessage("No internet", "Check your connection and try again.", "OK");
    }
}
