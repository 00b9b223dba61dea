/*
 * Handles a toggled melee weapon that reads device shakes as swings: WeaponButton flips the
 * sibling AWeaponController.IsActive flag, turns the fx objects and the optional idle loop on or
 * off, and plays on and off sounds. While the weapon is active, Update grades each frame's
 * acceleration into hard, medium or low swings against thresholds that AfterHitSilenceMaker raises
 * for a time and an Invoke of AfterHitSilenceRemover restores. Initialize must run before Update
 * or WeaponButton, since it caches a_Source.
 */
using UnityEngine;

public class AWeaponMelee : MonoBehaviour
{
    // Audio
    public AudioSource a_Source;
    // Sensetivity
    public float lSens,
        mSens,
        hSens,
        lowSensetivity = 2.5f,
        mediumSensetivity = 5f,
        hardSensetivity = 7f,
        sensetivityFactor = 10f,
        startSilence;    // To avoid Unwanted effects from shocks during saber activation.
    // Weapon sounds
    public AudioClip sndIdle,
        sndOn,
        sndOff;
    public AudioClip[] lowSwings,
        mediumSwings,
        hardSwings;
    // Others
    public GameObject[] fxs;

    /// <summary>
    /// Resets the working thresholds, sets up the idle loop at half volume when sndIdle is set, and
    /// turns every fx off; IsActive is not touched here.
    /// </summary>
    public void Initialize()
    {
        // Audio
        a_Source = GetComponent<AudioSource>();
        a_Source.playOnAwake = false;
        // Sensetivity
        lSens = lowSensetivity;
        mSens = mediumSensetivity;
        hSens = hardSensetivity;
        //Sounds
        if (sndIdle != null)
        {
            a_Source.clip = sndIdle;
            a_Source.loop = true;                                   // idle loop on
            a_Source.volume = 0.5f;                                 // half sound at first
        }
        if (fxs.Length > 0)
        {
            foreach (GameObject fx in fxs)
            {
                fx.SetActive(false);                               // off loop effects
            }
        }
        // Stopping the idle clip here means it plays only after WeaponButton turns the weapon on.
        if (sndIdle != null)
        {
            a_Source.Stop();
        }
    }

    public void Start()
    {
        // Unity calls OnEnable before Start, and OnEnable also calls Initialize, so the first
        // activation runs Initialize three times and shows the tip twice.
        Initialize();                                              // weapon initialization
        OnEnable();
    }

    void Update()                                              // per-frame controller
    {
        if (GetComponent<AWeaponController>().IsActive)                 // Do nothing if the light saber is off.
        {
            // The hard branch is checked first, so a strong swing gives experience and vibration at
            // once.
            if (Input.acceleration.sqrMagnitude > hSens + a_ConfBasicFunction.sensetivityFactor)   // large swire
            {
                // Silence lengths use this class's sensetivityFactor, while thresholds use the
                // static one in a_ConfBasicFunction: with defaults a hard swing mutes the hard
                // band for 0.7 s, a medium one for 0.5 s and a low one for 0.25 s, each muting
                // only its own band.
                AfterHitSilenceMaker(3, hardSensetivity / sensetivityFactor); //AfterHitSilenceRemover
                a_Source.PlayOneShot(hardSwings[UnityEngine.Random.Range(0, hardSwings.Length)], 1f);
                // Only the hard branch gives experience in this weapon.
                A_Experience.IncreaseXp(1);                                              // experience
                Camera.main.GetComponent<a_ConfBasicFunction>().DoVibrate(100);                         // vibrate
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().GotIt();
            }
            else if (Input.acceleration.sqrMagnitude > mSens + a_ConfBasicFunction.sensetivityFactor)   // middle swire
            {
                AfterHitSilenceMaker(2, mediumSensetivity / sensetivityFactor); //AfterHitSilenceRemover
                a_Source.PlayOneShot(mediumSwings[UnityEngine.Random.Range(0, mediumSwings.Length)], 1f);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("try stronger");
            }
            else if (Input.acceleration.sqrMagnitude > lSens + a_ConfBasicFunction.sensetivityFactor)    // little swire
            {
                AfterHitSilenceMaker(1, lowSensetivity / sensetivityFactor); //AfterHitSilenceRemover
                a_Source.PlayOneShot(lowSwings[UnityEngine.Random.Range(0, lowSwings.Length)], 1f);
                Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("try stronger");
            }
        }
    }

    /// <summary>
    /// Mode 1, 2 or 3 raises the low, medium or hard threshold to 20, and any other mode raises all
    /// three; the remover restores all three, so an earlier pending Invoke can cut a later silence
    /// short.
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

    public void OnEnable()
    {
        AWeaponController.CurrentWeapon = gameObject;
        Initialize();
        // With no fx objects the tip asks for a swing, otherwise for a tap on the screen, the same
        // tip WeaponButton shows when turning the weapon off.
        if (fxs.Length == 0)
        {
            Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("Do swing");
        }
        else
        {
            Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("click on the screen");
        }
    }

    public void WeaponButton()
    {
        // Toggles on IsActive; turning on mutes all bands for startSilence seconds through mode 0,
        // so the press itself is not read as a swing.
        if (!GetComponent<AWeaponController>().IsActive)
        {
            GetComponent<AWeaponController>().IsActive = true;
            if (fxs.Length > 0)
            {
                foreach (GameObject fx in fxs)
                {
                    fx.SetActive(true);
                }
            }
            if (sndIdle != null)
            {
                a_Source.Play();
            }
            a_Source.PlayOneShot(sndOn, 1f);
            AfterHitSilenceMaker(0, startSilence);
            Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("Do swing");
        }
        else
        {
            GetComponent<AWeaponController>().IsActive = false;
            if (fxs.Length > 0)
            {
                foreach (GameObject fx in fxs)
                {
                    fx.SetActive(false);
                }
            }
            if (sndIdle != null)
            {
                a_Source.Stop();
            }
            a_Source.PlayOneShot(sndOff, 1f);
            Camera.main.GetComponent<GameController>().tipsOfWeapons.GetComponent<TipsController>().ShowTips("click on the screen");
        }
    }
}
