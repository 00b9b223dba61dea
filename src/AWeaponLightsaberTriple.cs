/*
 * Drives a three-blade lightsaber drawn as UI Images whose fillAmount is raised or lowered by
 * coroutines, extending the main blade and then the side blades on successive WeaponButton
 * presses. The sibling AWeaponController.IsActive flag is the shared state: WeaponButton sets it,
 * and Update grades device shakes into hard, medium or low swings only while it is true. Each
 * swing raises a threshold through AfterHitSilenceMaker until an Invoke of AfterHitSilenceRemover
 * restores it. Start must run before any press, since it caches both AudioSources and puts the
 * idle loop on the Blade's own source.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AWeaponLightsaberTriple : MonoBehaviour
{
    // Sensetivity
    public bool colorize = true;
    public float lowSensetivity = 2.5f;
    public float mediumSensetivity = 5f;
    public float hardSensetivity = 7f;
    public float sensetivityFactor = 10f;
    /// <summary>
    /// Working thresholds copied from the public values; AfterHitSilenceMaker sets them to 20 to
    /// mute a band for a while.
    /// </summary>
    float lSens;
    float mSens;
    float hSens;
    public float startSilence = 1f;
    bool coroutineIsWorking;
    // Audio
    AudioSource a_Source;
    AudioSource a_LoopSource;
    // Graphics
    public Image Blade;
    public Image[] SideBlades;
    public AudioClip sndOn,
        sndOnSides,
        sndOff,
        sndIdle;
    public AudioClip[] lowSwings,
        mediumSwings,
        hardSwings;

    public void LightSaberInitialize()
    {
        Blade.fillAmount = 0;
        foreach (Image side in SideBlades)
        {
            side.fillAmount = 0;
        }
        GetComponent<AWeaponController>().IsActive = false;
    }

    void OnDisable()
    {
        Camera.main.GetComponent<GameController>().btnColorizeLeft.SetActive(false);
    }

    public void OnEnable()
    {
        AWeaponController.CurrentWeapon = gameObject;
        LightSaberInitialize();
        Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("Choose the Color");
        // The colour menu is wired only when an ArtColorizeController is found and colorize is
        // set; the blade array needs at least two side blades.
        if (Camera.main.GetComponent<GameController>().ColorizeLeft.transform.Find("ArtColorizeController").GetComponent<ArtColorizeController>() && colorize)
        {
            Camera.main.GetComponent<GameController>().btnColorizeLeft.SetActive(true);
            Image[] blades  = new Image[]{ Blade, SideBlades[0], SideBlades[1] };
            Camera.main.GetComponent<GameController>().ColorizeLeft.transform.Find("ArtColorizeController").GetComponent<ArtColorizeController>().SetTheTargetSprite(blades);
            Camera.main.GetComponent<GameController>().ColorizeLeft.transform.Find("ArtColorizeController").GetComponent<ArtColorizeController>().SetTheTargetWeapon(gameObject);
            Camera.main.GetComponent<GameController>().ColorizeLeft.transform.Find("ArtColorizeController").GetComponent<ArtColorizeController>().btnShowColorizeMenu();
        }
    }

    public void Start()
    {
        lSens = lowSensetivity;
        mSens = mediumSensetivity;
        hSens = hardSensetivity;

        //Audio
        a_Source = GetComponent<AudioSource>();
        a_Source.playOnAwake = false;
        a_LoopSource = Blade.GetComponent<AudioSource>();
        a_LoopSource.clip = sndIdle;
        a_LoopSource.loop = true;
        a_LoopSource.playOnAwake = false;
        a_LoopSource.volume = 0.5f;
    }

    void Update()
    {
        if (GetComponent<AWeaponController>().IsActive)
        {
            // The hard threshold is checked first, so a strong swing gets the hard effects at once.
            if (Input.acceleration.sqrMagnitude > hSens + a_ConfBasicFunction.sensetivityFactor)   // large swire
            {
                // Thresholds add the static a_ConfBasicFunction.sensetivityFactor, while the
                // silence time divides by this class's own sensetivityFactor: with defaults a hard
                // swing mutes only the hard band for 7 / 10 = 0.7 s, so continued shaking can
                // still land in the medium or low branch.
                AfterHitSilenceMaker(3, hardSensetivity / sensetivityFactor);
                a_Source.PlayOneShot(hardSwings[UnityEngine.Random.Range(0, hardSwings.Length)]);
                Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightDisable();
                Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightEnable(0.1f);
                Camera.main.GetComponent<a_ConfBasicFunction>().DoVibrate(100);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().GotIt();
            }
            else if (Input.acceleration.sqrMagnitude > mSens + a_ConfBasicFunction.sensetivityFactor)   // middle swire
            {
                AfterHitSilenceMaker(2, mediumSensetivity / sensetivityFactor);
                a_Source.PlayOneShot(mediumSwings[UnityEngine.Random.Range(0, mediumSwings.Length)]);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("try stronger");
            }
            else if (Input.acceleration.sqrMagnitude > lSens + a_ConfBasicFunction.sensetivityFactor)    // small swire
            {
                AfterHitSilenceMaker(1, lowSensetivity / sensetivityFactor);
                a_Source.PlayOneShot(lowSwings[UnityEngine.Random.Range(0, lowSwings.Length)]);
                // Only the low branch gives experience in this weapon.
                A_Experience.IncreaseXp(1);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("try stronger");
            }
        }
    }

    /// <summary>
    /// Adds 0.1 per step until fillAmount reaches 1, which Image clamps to, so it takes about ten
    /// steps; a wait of 0.1 * deltaTime is under a frame, so each step takes about one frame.
    /// </summary>
    public IEnumerator SaberOn(Image Blade)
    {
        while (Blade.GetComponent<Image>().fillAmount < 1)
        {
            Blade.GetComponent<Image>().fillAmount = Blade.GetComponent<Image>().fillAmount + 0.1f;
            yield return new WaitForSeconds(0.1f * Time.deltaTime);
        }
    }

    public IEnumerator SaberOff(Image Blade)
    {
        while (Blade.GetComponent<Image>().fillAmount > 0)
        {
            Blade.GetComponent<Image>().fillAmount = Blade.GetComponent<Image>().fillAmount - 0.1f;
            yield return new WaitForSeconds(0.1f * Time.deltaTime);
        }
    }

    /// <summary>
    /// Mode 1, 2 or 3 raises the low, medium or hard threshold to 20, and any other mode raises all
    /// three; the remover restores all three, so an earlier pending Invoke can end a later silence
    /// early.
    /// </summary>
    public void AfterHitSilenceMaker(int mode, float time)
    {
        if (mode == 1)
        {
            lSens = 20;
        }
        else if (mode == 2)
        {
            mSens = 20;
        }
        else if (mode == 3)
        {
            hSens = 20;
        }
        else
        {
            lSens = 20;
            mSens = 20;
            hSens = 20;
        }
        Invoke("AfterHitSilenceRemover", time);
    }

    public void AfterHitSilenceRemover()
    {
        lSens = lowSensetivity;
        mSens = mediumSensetivity;
        hSens = hardSensetivity;
    }

    /// <summary>
    /// The first call lights the main blade; the second, one second later, extends the side blades
    /// if the weapon is still active and the first side blade is empty.
    /// </summary>
    public void BtnWeaponAutoOn()
    {
        WeaponButton();
        Invoke("WeaponButton", 1);
    }

    public void OffSaber()
    {
        // Stops a running SaberOn so it doesn't keep raising the fill that SaberOff lowers.
        StopAllCoroutines();
        StartCoroutine(SaberOff(Blade));
        foreach (Image side in SideBlades)
        {
            StartCoroutine(SaberOff(side));
        }
        a_LoopSource.Stop();
        a_Source.PlayOneShot(sndOff);
        GetComponent<AWeaponController>().IsActive = false;
    }

    public void WeaponButton()
    {
        // Inactive with an empty blade turns on; active with the first side blade empty extends
        // the sides; otherwise a full main blade turns everything off. Inactive with a partly
        // filled blade, as while retracting, does nothing.
        if (!GetComponent<AWeaponController>().IsActive)
        {
            if (Blade.GetComponent<Image>().fillAmount <= 0)
            {
                StopAllCoroutines();
                StartCoroutine(SaberOn(Blade));
                a_Source.PlayOneShot(sndOn);
                // Mode 0 mutes all three bands for startSilence seconds, 1 by default.
                AfterHitSilenceMaker(0, startSilence);
                GetComponent<AWeaponController>().IsActive = true;
                a_LoopSource.Play();
                Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightEnable(0.05f);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("make a swing");
            }
        }
        else if (GetComponent<AWeaponController>().IsActive && SideBlades[0].GetComponent<Image>().fillAmount == 0)
        {
            foreach (Image side in SideBlades)
            {
                StartCoroutine(SaberOn(side));
            }
            a_Source.PlayOneShot(sndOnSides);
        }
        else if (Blade.GetComponent<Image>().fillAmount >= 1)
        {
            StopAllCoroutines();
            StartCoroutine(SaberOff(Blade));
            foreach (Image side in SideBlades)
            {
                StartCoroutine(SaberOff(side));
            }
            a_LoopSource.Stop();
            a_Source.PlayOneShot(sndOff);
            GetComponent<AWeaponController>().IsActive = false;
            Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightDisable(0.25f);
            Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("click to on");
        }
    }
}
