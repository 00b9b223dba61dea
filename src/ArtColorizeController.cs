/*
 * Recolours a chosen set of images. SetTheTargetSprite picks the images, and SetTheTargetWeapon
 * picks the weapon and reapplies its saved colour. btnColor applies a button's colour, saves it
 * and closes the menu.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colour menu for the weapon's images; the chosen colour is kept per weapon title in PlayerPrefs.
/// </summary>
public class ArtColorizeController : MonoBehaviour
{
    public GameObject colorMenu;
    Image[] targetSprites;
    string weaponKey;

    public void SetTheTargetSprite(Image[] sprites)
    {
        targetSprites = sprites;
    }

    public void SetTheTargetWeapon(GameObject weapon)
    {
        // Keys are the title plus Color and a channel letter, e.g. Fire SwordColorR.
        weaponKey = weapon.GetComponent<AWeaponController>().title + "Color";
        // The A key is a flag that btnColor sets to 1; while it reads 0, the images keep their
        // colours.
        if (PlayerPrefs.GetFloat(weaponKey + "A", 0f) > 0f)
        {
            Colorize(new Color(PlayerPrefs.GetFloat(weaponKey + "R"), PlayerPrefs.GetFloat(weaponKey + "G"), PlayerPrefs.GetFloat(weaponKey + "B")));
        }
    }

    public void btnShowColorizeMenu()
    {
        colorMenu.SetActive(true);
    }

    public void btnColor(Image button)
    {
        Colorize(button.color);
        PlayerPrefs.SetFloat(weaponKey + "R", button.color.r);
        PlayerPrefs.SetFloat(weaponKey + "G", button.color.g);
        PlayerPrefs.SetFloat(weaponKey + "B", button.color.b);
        PlayerPrefs.SetFloat(weaponKey + "A", 1f);
        colorMenu.SetActive(false);
    }

    void Colorize(Color color)
    {
        foreach (Image img in targetSprites)
        {
            // Only RGB changes; each image keeps its own alpha.
            img.color = new Color(color.r, color.g, color.b, img.color.a);
        }
    }
}
