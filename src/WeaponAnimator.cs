using UnityEngine;

/// <summary>
/// Moves the weapon to the info card and back.
/// </summary>
public class WeaponAnimator : MonoBehaviour
{
    public void Animate()
    {
        GetComponent<Animation>().Play("WeaponToInfo");
    }

    public void GetBack()
    {
        GetComponent<Animation>().Play("WeaponBack");
    }
}
