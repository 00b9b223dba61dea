using UnityEngine;

/// <summary>
/// On every weapon: enabling it makes it the current weapon, shows its title and restarts the tip,
/// so TipsController.OnEnable shows or hides this weapon's tip.
/// </summary>
public class AWeaponController : MonoBehaviour
{
    public static GameObject CurrentWeapon;
    public bool IsActive;
    public string title;
    public string description;
    public string descriptionSourceLink;
    public int unlockCost;
    public bool graphicInverse;
    public Transform graphicTransform;

    public void OnEnable()
    {
        CurrentWeapon = gameObject;
        GameController gameController = Camera.main.GetComponent<GameController>();
        gameController.titleOfWeapons.text = title;
        gameController.tipsOfWeapons.gameObject.SetActive(false);
        gameController.tipsOfWeapons.gameObject.SetActive(true);
    }
}
