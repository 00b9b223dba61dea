/*
 * Shows a flashing hint for the current weapon until the player has seen it. The seen state is a
 * PlayerPrefs int keyed by the weapon's title: ShowTips sets the text and OnEnable starts flashing
 * only while it is 0, and GotIt hides the tip and stores 1. A_Rifle calls ShowTips on enable and
 * GotIt on the first shot while the tip is visible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TipsController : MonoBehaviour
{
    /// <summary>
    /// True while fading in; it is kept across enables, so a re-shown tip resumes in the last
    /// direction.
    /// </summary>
    bool direction;
    public float frame = 0.05f;
    public float step = 0.01f;

    public void GotIt()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetInt(AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title, 1);
    }

    public void ShowTips(string str)
    {
        if (PlayerPrefs.GetInt(AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title, 0) == 0)
        {
            GetComponent<Text>().text = str;
        }
    }

    public void OnEnable()
    {
        // A tip already seen disables itself at once, so it never shows again for that weapon.
        if (PlayerPrefs.GetInt(AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().title, 0) == 0)
        
            StartCoroutine("Flashing");
        else
            gameObject.SetActive(false);
    }

    public void OnDisable()
    {
        StopCoroutine("Flashing");
    }

    /// <summary>
    /// Every frame seconds, the text alpha moves by step and the outline alpha follows at half the
    /// text alpha plus or minus step, turning around at 1 and 0. With step 0.01 and frame 0.05, a
    /// full fade takes 100 steps, about 5 s.
    /// </summary>
    IEnumerator Flashing()
    {
        while (true)
        {
            if (direction)
            {
                GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, GetComponent<Text>().color.a + step);
                GetComponent<Outline>().effectColor = new Color(GetComponent<Outline>().effectColor.r, GetComponent<Outline>().effectColor.g, GetComponent<Outline>().effectColor.b, GetComponent<Text>().color.a / 2 + step);
                if (GetComponent<Text>().color.a >= 1f)
                    direction = false;
            }
            else
            {
                GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, GetComponent<Text>().color.a - step);
                GetComponent<Outline>().effectColor = new Color(GetComponent<Outline>().effectColor.r, GetComponent<Outline>().effectColor.g, GetComponent<Outline>().effectColor.b, GetComponent<Text>().color.a / 2 - step);
                if (GetComponent<Text>().color.a <= 0f)
                    direction = true;
            }
            yield return new WaitForSeconds(frame);
        }
    }
}
