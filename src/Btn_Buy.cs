using UnityEngine;

/// <summary>
/// Sends a buy press to the ContentInitializer whose parent object is active, and can return that
/// same item.
/// </summary>
public class Btn_Buy : MonoBehaviour {

    public ContentInitializer[] ContentObjects;

    public void BtnBuy()
    {
        foreach (var item in ContentObjects)
        {
            // activeSelf reads only the parent's own flag, so it ignores whether objects further
            // up the hierarchy are active.
            if (item.transform.parent.gameObject.activeSelf == true)
            {
                item.Btn_TakeTheWeapon();
                // Stops at the first match, so at most one item handles the buy.
                break;
            }
        }
    }

    public ContentInitializer GetActiveContentObject()
    {
        foreach (var item in ContentObjects)
        {
            if (item.transform.parent.gameObject.activeSelf == true)
            {
                return item;
            }
        }
        // Returns null when no parent is active, so callers must check the result.
        return null;
    }
}
