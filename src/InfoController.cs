/*
 * Drives the info screen for AWeaponController.CurrentWeapon. ShowInfo and HideInfo play paired
 * animations on GameController objects and set the static infoMode flag, and Btn switches between
 * them. Refresh fills in the title and description and picks a stat panel by checking for A_Rifle,
 * AWeaponMelee and Grenade in that order, so a later match overrides an earlier one and no match
 * leaves the panels as they were. BtnGoToWiki opens the weapon's source link directly once
 * "AlwaysGo" is set, and otherwise asks first through an AndroidGoodies dialog whose buttons call
 * GoNow, NoThanks or AlwaysGo.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DeadMosquito.AndroidGoodies;

public class InfoController : MonoBehaviour
{
    public GameObject weaponsParent;
    public GameObject weaponCard;
    public GameObject characteristicsPanel;
    public Text weaponTitle;
    public Text weaponDescription;
    [Space]
    public GameObject RifleStats;
    public Text rate;
    public Text velocity;
    public Text magazine;
    public Text[] firemodes;
    public Scrollbar scrollbar;
    public RectTransform moreInfoButton;
    [Space]
    public GameObject MeleeStats;
    [Space]
    public GameObject GrenadeStats;
    public Text GrenadeClass;
    public Text GrenadeType;
    public Text GrenadeFuse;

    private float moreInfoAnchorMaxY;
    /// <summary>
    /// Static, so every instance reads and writes the same mode.
    /// </summary>
    public static bool infoMode;

    void Start()
    {
        foreach (Text mode in firemodes)
        {
            // Each fire-mode Text sits two levels below its row object, and that row is what gets
            // hidden.
            mode.transform.parent.parent.gameObject.SetActive(false);
        }
        // Saves the button's designed top anchor so ScrollRectUpdate can put it back.
        moreInfoAnchorMaxY = moreInfoButton.anchorMax.y;
    }

    public void Refresh()
    {
        var current = AWeaponController.CurrentWeapon;
        weaponDescription.text = current.GetComponent<AWeaponController>().description + Environment.NewLine;
        weaponTitle.text = current.GetComponent<AWeaponController>().title;

        A_Rifle rifle = current.GetComponent<A_Rifle>();
        if (rifle)
        {
            GrenadeStats.SetActive(false);
            MeleeStats.SetActive(false);
            RifleStats.SetActive(true);

            foreach (Text mode in firemodes)
            {
                mode.transform.parent.parent.gameObject.SetActive(false);
            }

            // rifle.firemodes must not be longer than the firemodes Text array, or indexing
            // throws. Rows past the rifle's count stay hidden from the loop above.
            for (int i = 0; i < rifle.firemodes.Length; i++)
            {
                firemodes[i].transform.parent.parent.gameObject.SetActive(true);
                switch (rifle.firemodes[i])
                {
                    case A_Rifle.Firemode.Automatic:
                        firemodes[i].text = "Automatic";
                        break;
                    case A_Rifle.Firemode.BoltAction:
                        firemodes[i].text = "Bolt-Action";
                        break;
                    case A_Rifle.Firemode.DoubleAction:
                        firemodes[i].text = "Double-Action";
                        break;
                    case A_Rifle.Firemode.DoubleBarrelFire:
                        firemodes[i].text = "Double-Barrel";
                        break;
                    case A_Rifle.Firemode.LeverAction:
                        firemodes[i].text = "Lever-Action";
                        break;
                    case A_Rifle.Firemode.PumpAction:
                        firemodes[i].text = "Pump-Action";
                        break;
                    case A_Rifle.Firemode.SemiAutomatic:
                        firemodes[i].text = "Semi-Automatic";
                        break;
                    case A_Rifle.Firemode.SingleAction:
                        firemodes[i].text = "Single-Action";
                        break;
                    case A_Rifle.Firemode.SingleBarrelFire:
                        firemodes[i].text = "Single-Barrel";
                        break;
                    case A_Rifle.Firemode.SingleShot:
                        firemodes[i].text = "Single-Shot";
                        break;
                }
            }

            rate.transform.parent.parent.gameObject.SetActive(false);
            velocity.transform.parent.parent.gameObject.SetActive(false);
            magazine.transform.parent.parent.gameObject.SetActive(false);

            // A zero stat hides its row. The text is still written either way.
            if (rifle.RateOfFire != 0f)
                rate.transform.parent.parent.gameObject.SetActive(true);
            rate.text = rifle.RateOfFire.ToString() + " BPM";

            if (rifle.bulletSpeed != 0f)
                velocity.transform.parent.parent.gameObject.SetActive(true);
            velocity.text = rifle.bulletSpeed.ToString() + " M/S";

            if (rifle.countOfBulletsInBurst != 0)
                magazine.transform.parent.parent.gameObject.SetActive(true);
            magazine.text = rifle.countOfBulletsInBurst.ToString();

            // Puts the scrollbar back at value 1 on each rifle refresh.
            scrollbar.value = 1f;
        }

        if (current.GetComponent<AWeaponMelee>())
        {
            GrenadeStats.SetActive(false);
            MeleeStats.SetActive(true);
            RifleStats.SetActive(false);
        }

        Grenade grenade = current.GetComponent<Grenade>();
        if (grenade)
        {
            GrenadeStats.SetActive(true);
            MeleeStats.SetActive(false);
            RifleStats.SetActive(false);

            // A grenade with a timer is shown as a timed bomb with a varying fuse. Otherwise the
            // fuse shows its countdown value.
            if (grenade.timer != null)
            {
                GrenadeClass.text = "Bomb";
                GrenadeType.text = "Timer";
                GrenadeFuse.text = "Various";
            }
            else
            {
                GrenadeClass.text = "Grenade";
                GrenadeType.text = "Frag";
                GrenadeFuse.text = grenade.countdown.ToString();
            }
        }
    }

    public void ShowInfo()
    {
        GameController gameController = Camera.main.GetComponent<GameController>();
        foreach (Animation anim in gameController.objForDissapear)
        {
            anim.Play("Disappear");
        }
        // The animation calls here mirror those in HideInfo one for one, so each direction undoes
        // the other.
        GetComponent<A_Desintegration2dObj>().DefaultAppear();
        weaponCard.GetComponent<Animation>().Play("DescrToRight");
        weaponsParent.GetComponent<Animation>().Play("WeaponsToRight");
        characteristicsPanel.GetComponent<Animation>().Play("CharacteristicsBackCenter");
        // Set before Refresh and the weapon animation, so Btn's next press calls HideInfo.
        infoMode = true;
        Refresh();
        gameController.weaponAnimation.GetComponent<WeaponAnimator>().Animate();
        gameController.btnConf.GetComponent<Animation>().Play("SettingsDisappear");
    }

    public void HideInfo()
    {
        GameController gameController = Camera.main.GetComponent<GameController>();
        foreach (Animation anim in gameController.objForDissapear)
        {
            anim.Play("Appear");
        }
        GetComponent<A_Desintegration2dObj>().DefaultDisappear();
        weaponCard.GetComponent<Animation>().Play("DescrToLeft");
        weaponsParent.GetComponent<Animation>().Play("WeaponsToCenter");
        characteristicsPanel.GetComponent<Animation>().Play("CharacteristicsToDown");
        infoMode = false;
        gameController.weaponAnimation.GetComponent<WeaponAnimator>().GetBack();
        gameController.btnConf.GetComponent<Animation>().Play("SettingsAppear");
    }

    public void Btn()
    {
        if (infoMode)
            HideInfo();
        else
            ShowInfo();
    }

    public void ScrollRectUpdate()
    {
        // The button is raised when the scrollbar is at either end (0.01 and under, or 0.99 and
        // over) and dropped to the bottom while between them.
        if (scrollbar.value <= 0.01 || scrollbar.value >= 0.99f)
        {
            moreInfoButton.anchorMax = new Vector2(moreInfoButton.anchorMax.x, moreInfoAnchorMaxY);
        }
        else
        {
            moreInfoButton.anchorMax = new Vector2(moreInfoButton.anchorMax.x, 0f);
        }
    }

    public void GoToWiki()
    {
        Application.OpenURL(AWeaponController.CurrentWeapon.GetComponent<AWeaponController>().descriptionSourceLink);
    }

    public void BtnGoToWiki()
    {
        if (PlayerPrefs.GetInt("AlwaysGo", 0) == 0)
            ShowNativeMessage();
        else
            GoToWiki();
    }

    public void ShowNativeMessage()
    {
        string message = "Do you want to close the game and go to Wikipedia?";
        Debug.Log("native message");
        // Each dialog button is wired to one of the methods below. NoThanks does nothing, so
        // declining just closes the dialog.
        AGAlertDialog.ShowMessageDialog("Go to wiki?", message, "GO NOW", GoNow, "NO, THANKS", NoThanks, "ALWAYS GO", AlwaysGo, null, AGDialogTheme.Light);
    }

    public void GoNow()
    {
        GoToWiki();
    }

    public void NoThanks()
    {
    }

    public void AlwaysGo()
    {
        // The stored flag makes BtnGoToWiki skip the dialog on every later press, across sessions.
        PlayerPrefs.SetInt("AlwaysGo", 1);
        GoToWiki();
    }
}
