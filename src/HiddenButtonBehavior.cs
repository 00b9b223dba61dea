/*
 * Plays Appear once when the weapon tip is hidden and the current weapon is active, and plays
 * Disappear once when the tip shows or the weapon is deactivated. The active flag records which
 * animation played last, so each one starts only on a change.
 */
using UnityEngine;

public class HiddenButtonBehavior : MonoBehaviour
{
    public bool active;

    void Start()
    {
        active = false;
    }

    void FixedUpdate()
    {
        if (!Camera.main.GetComponent<GameController>().tipsOfWeapons.gameObject.activeSelf && !active && AWeaponController.CurrentWeapon != null && AWeaponController.CurrentWeapon.gameObject.activeSelf)
        {
            active = true;
            GetComponent<Animation>().Play("Appear");
        }
        else
        {
            if (Camera.main.GetComponent<GameController>().tipsOfWeapons.gameObject.activeSelf && active ||
                active && AWeaponController.CurrentWeapon != null && !AWeaponController.CurrentWeapon.gameObject.activeSelf)
            {
                active = false;
                GetComponent<Animation>().Play("Disappear");
            }
        }
    }
}
