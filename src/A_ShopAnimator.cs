using UnityEngine;

/// <summary>
/// Free and Shop are the shop's two tabs.
/// </summary>
public class A_ShopAnimator : MonoBehaviour
{
    public GameObject Free;
    public GameObject Shop;

    public void Show()
    {
        Camera.main.GetComponent<A_Shop>().shopPanel.SetActive(true);
        GetComponent<Animation>().Play("Appear");
    }
}
