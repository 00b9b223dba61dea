/*
 * Cycles the current weapon's fire mode and shows the active mode as a short label. Both methods
 * read AWeaponController.CurrentWeapon, so a weapon with an A_Rifle must be registered before
 * Start or any switch; A_Rifle's OnEnable registers itself and then calls Refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class A_Switcher : MonoBehaviour
{
    public AudioClip snd;
    public Text txt;
    public void Start()
    {
        Refresh();
    }

    public void Switch()
    {
        if (AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().firemodes.Length > 1)
        {
            // Linear search for the current mode, where the first matching entry wins; a mode
            // missing from the array leaves number at the last index, which wraps to the first
            // mode.
            int number = -1;
            foreach (var firemode in AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().firemodes)
            {
                number++;
                if (firemode == AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().currentFiremode)
                {
                    break;
                }
            }
            // Advances one step with wraparound: with modes [SemiAutomatic, Automatic] and
            // Automatic current, the index is 1, and 1 + 1 >= 2 selects SemiAutomatic.
            AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().currentFiremode = number + 1 >= AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().firemodes.Length ? AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().firemodes[0] : AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().firemodes[number + 1];
            Refresh();
            if (snd != null)
                AWeaponController.CurrentWeapon.GetComponent<AudioSource>().PlayOneShot(snd);
        }
    }

    public void Refresh()
    {
        // DoubleAction and DoubleBarrelFire share the label "double", and four modes share
        // "single"; an unmatched value leaves the text as it was.
        switch (AWeaponController.CurrentWeapon.GetComponent<A_Rifle>().currentFiremode)
        {
            case A_Rifle.Firemode.Automatic:
                txt.text = "auto";
                break;
            case A_Rifle.Firemode.BoltAction:
                txt.text = "bolt";
                break;
            case A_Rifle.Firemode.DoubleAction:
                txt.text = "double";
                break;
            case A_Rifle.Firemode.DoubleBarrelFire:
                txt.text = "double";
                break;
            case A_Rifle.Firemode.LeverAction:
                txt.text = "lever";
                break;
            case A_Rifle.Firemode.PumpAction:
                txt.text = "pump";
                break;
            case A_Rifle.Firemode.SemiAutomatic:
                txt.text = "single";
                break;
            case A_Rifle.Firemode.SingleAction:
                txt.text = "single";
                break;
            case A_Rifle.Firemode.SingleBarrelFire:
                txt.text = "single";
                break;
            case A_Rifle.Firemode.SingleShot:
                txt.text = "single";
                break;
            default:
                break;
        }            
    }
}
