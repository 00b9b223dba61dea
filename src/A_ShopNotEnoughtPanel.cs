using UnityEngine;

/// <summary>
/// Buttons on the not-enough-coins panel open the shop animator on either the free-coins view or
/// the shop view, then hide this panel.
/// </summary>
public class A_ShopNotEnoughtPanel : MonoBehaviour
{
    private A_ShopAnimator ShopAnimator;

    // Use this for initialization
    void Start()
    {
        // Looked up once at Start, so both buttons throw if no A_ShopAnimator exists in the scene.
        ShopAnimator = FindObjectOfType<A_ShopAnimator>();
    }

    public void Btn_GetFreeCoins()
    {
        ShopAnimator.Show();
        ShopAnimator.Free.SetActive(true);
        ShopAnimator.Shop.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void Btn_BuyCoins()
    {
        ShopAnimator.Show();
        ShopAnimator.Free.SetActive(false);
        ShopAnimator.Shop.SetActive(true);
        this.gameObject.SetActive(false);
    }
}
