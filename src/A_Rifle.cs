/*
 * Drives one firearm: it turns trigger presses into shots by fire mode, counts down a magazine,
 * plays shot, loop and reload sounds, triggers muzzle effects and kicks the weapon graphic for
 * recoil. DefaultFire is the entry point and dispatches to SingleFire, to the FireAuto coroutine
 * through StartAutoFire, or to a two-shot FireMultiple burst; all of these funnel through Fire.
 * When the magazine empties, FullReload schedules OnEnable after the reload time, which refills
 * the magazine, resets the shared A_Clip flags and refreshes the UI. The A_Clip ready and
 * reloading statics gate every new press.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class A_Rifle : MonoBehaviour
{
    /// <summary>
    /// Fire modes this weapon cycles through; Awake makes the first one current.
    /// </summary>
    public Firemode[] firemodes;

    public Firemode currentFiremode;

    /// <summary>
    /// Rounds per minute; when nonzero, Awake converts it to the delay between shots and overrides
    /// both fire speeds.
    /// </summary>
    public float RateOfFire;

    /// <summary>
    /// Magazine size: OnEnable refills currentBulletsCount to this value and shows it on the clip
    /// text.
    /// </summary>
    public int countOfBulletsInBurst = 4;

    public int bulletsPerShot = 1;

    public float reloadTime = 1f;

    public float reloadTimePerBullet;

    public float reloadTimeEmpty;

    public float bulletSpeed;

    /// <summary>
    /// Fire draws the vertical kick between half and full verticalRecoil and the sideways kick
    /// between -leftRecoil and rightlRecoil, each divided by 50.
    /// </summary>
    public float verticalRecoil = 1f;

    public float leftRecoil = 1f;

    public float rightlRecoil = 1f;

    public float maxDamage;

    public float minDamage;

    /// <summary>
    /// Seconds between automatic shots; also the start offset into end and reload sounds played
    /// through PlaySoundInterval.
    /// </summary>
    public float autoFireSpeed = 0.5f;

    /// <summary>
    /// Minimum seconds since the last shot before SingleFire or StartAutoFire accepts a press.
    /// </summary>
    public float singleFireSpeed = 1f;

    [Space]
    public bool aRifle;

    public int currentBulletsCount;

    /// <summary>
    /// Templates that Fire clones under their own parent, one picked at random per shot.
    /// </summary>
    public GameObject[] fxSpawnedObjs;

    /// <summary>
    /// Particle systems cleared and replayed on every shot, whereas fxObjsNoClearing keep their
    /// live particles.
    /// </summary>
    public GameObject[] fxObjs;

    public GameObject[] fxObjsNoClearing;

    public AudioClip outOfAmmo;

    public AudioClip reload;

    public AudioClip[] shots;

    public AudioClip autoFireLoop;

    public AudioClip autoFireEnd;

    public AudioClip shotReload;

    /// <summary>
    /// Objects activated one per shot, either in order or at random depending on chaoticQueue.
    /// </summary>
    public GameObject[] fxObjsQueue;

    /// <summary>
    /// In ordered mode this is the next index to use; in chaotic mode it is the last index used.
    /// </summary>
    private int lastQueueNumber;

    public bool chaoticQueue = true;

    /// <summary>
    /// True while an automatic burst runs; the end sound plays only when it is set.
    /// </summary>
    public bool fire;

    /// <summary>
    /// Time of the last call to Fire, whether or not a bullet was left; drives the cooldown checks.
    /// </summary>
    private float lastShotTime;

    public enum Firemode
    {
        SemiAutomatic,
        BoltAction,
        DoubleAction,
        SingleAction,
        Automatic,
        SingleShot,
        LeverAction,
        PumpAction,
        SingleBarrelFire,
        DoubleBarrelFire
    }

    private void Awake()
    {
        if (RateOfFire != 0)
        {
            // Converts rounds per minute to seconds per shot: 600 rpm gives 1 / (600 / 60) = 0.1
            // s.
            autoFireSpeed = 1 / (RateOfFire / 60);
            singleFireSpeed = autoFireSpeed;
        }
        if (autoFireLoop != null)
        {
            aRifle = true;
        }

        // With an empty array, the inspector value of currentFiremode stays.
        if (firemodes.Length > 0)
            currentFiremode = firemodes[0];
    }

    /// <summary>
    /// Also runs at the end of each reload, because FullReload invokes it by name, so it clears the
    /// reloading flag, marks the clip ready and refills the magazine.
    /// </summary>
    void OnEnable()
    {
        A_Clip.reloading = false;
        A_Clip.ready = true;
        currentBulletsCount = countOfBulletsInBurst;
        // Registering here makes this the weapon that the switcher, tips and buttons act on.
        AWeaponController.CurrentWeapon = gameObject;
        Camera.main
            .GetComponent<GameController>()
            .tipsOfWeapons.GetComponent<TipsController>()
            .ShowTips("click to fire");
        Camera.main
            .GetComponent<GameController>()
            .clip.transform.Find("charge")
            .GetComponent<Text>().text = countOfBulletsInBurst.ToString();
        // A full clip bar matches the refilled magazine.
        Camera.main.GetComponent<GameController>().clip.GetComponent<A_Clip>().fill.fillAmount = 1;
        Camera.main.GetComponent<GameController>().switcher.GetComponent<A_Switcher>().Refresh();
    }

    /// <summary>
    /// Fires count shots spaced speed seconds apart, each with its own sound and 2 XP on top of
    /// what Fire grants, then reloads however many rounds remain.
    /// </summary>
    public IEnumerator FireMultiple(int count, float speed)
    {
        for (int i = 0; i < count; i++)
        {
            GetComponent<AudioSource>().PlayOneShot(shots[Random.Range(0, shots.Length)]);
            Fire();
            A_Experience.IncreaseXp(2);
            yield return new WaitForSeconds(speed);
        }
        FullReload();
    }

    /// <summary>
    /// Coroutine that shoots every autoFireSpeed seconds until the magazine is empty. With a loop
    /// clip, the loop plays on the weapon's source throughout; otherwise each shot plays a random
    /// shot clip.
    /// </summary>
    public IEnumerator FireAuto()
    {
        fire = true;
        if (autoFireLoop != null)
        {
            GetComponent<AudioSource>().clip = autoFireLoop;
            GetComponent<AudioSource>().loop = true;
            GetComponent<AudioSource>().Play();
        }

        while (currentBulletsCount > 0)
        {
            if (autoFireLoop == null && shots.Length > 0)
            {
                AudioClip clp = shots[Random.Range(0, shots.Length)];
                if (clp != null)
                    GetComponent<AudioSource>().PlayOneShot(clp);
            }

            Fire();
            // Restarts the clip UI's progress for the interval until the next shot.
            Camera.main.GetComponent<GameController>().clip.GetComponent<A_Clip>().StartProcess(autoFireSpeed);
            yield return new WaitForSeconds(autoFireSpeed);
        }
        // Runs while fire is still true but with no bullets left, so no end sound plays and, in
        // Automatic mode, the reload starts.
        StopAutoFireNoCheck();
        if (outOfAmmo != null)
            GetComponent<AudioSource>().PlayOneShot(outOfAmmo);
        fire = false;
    }

    /// <summary>
    /// Plays a random shot clip first when withSnd is set, then fires as usual.
    /// </summary>
    void Fire(bool withSnd)
    {
        if (withSnd)
            GetComponent<AudioSource>().PlayOneShot(shots[Random.Range(0, shots.Length)]);
        Fire();
    }

    /// <summary>
    /// Spends one bullet and plays all shot effects; with an empty magazine, only the tip handling
    /// and lastShotTime update run.
    /// </summary>
    void Fire()
    {
        // The first shot while the tip is visible marks this weapon's tip as seen under its title
        // key and dismisses it.
        if (Camera.main.GetComponent<GameController>().tipsOfWeapons.IsActive())
        {
            PlayerPrefs.SetInt(gameObject.GetComponent<AWeaponController>().title, 1);
            Camera
                .main
                .GetComponent<GameController>()
                .tipsOfWeapons.GetComponent<TipsController>()
                .GotIt();
        }
        if (currentBulletsCount > 0)
        {
            currentBulletsCount--;

            Camera
                .main
                .GetComponent<GameController>()
                .clip.transform.Find("charge")
                .GetComponent<Text>().text = currentBulletsCount.ToString();
            A_Experience.IncreaseXp(1);

            if (fxSpawnedObjs.Length > 0)
            {
                GameObject oldObj = fxSpawnedObjs[Random.Range(0, fxSpawnedObjs.Length)];
                GameObject newObj = Instantiate(oldObj, oldObj.transform.parent);
                newObj.SetActive(true);
            }
            if (fxObjsQueue.Length > 0)
            {
                // Ordered mode wraps to index 0 after the last object: with 3 objects the order is
                // 0, 1, 2, 0 and so on.
                if (chaoticQueue == false)
                {
                    if (lastQueueNumber > fxObjsQueue.Length - 1)
                        lastQueueNumber = 0;
                    fxObjsQueue[lastQueueNumber].SetActive(true);
                    lastQueueNumber++;
                }
                else
                { //chaotic queue
                    int i;
                    // Redraws until the index differs from the previous one, so no object fires
                    // twice in a row; a single-object queue skips the check so the loop ends.
                    do
                    {
                        i = Random.Range(0, fxObjsQueue.Length);
                    } while (i == lastQueueNumber && fxObjsQueue.Length > 1);
                    lastQueueNumber = i;
                    fxObjsQueue[lastQueueNumber].SetActive(true);
                }
            }
            foreach (GameObject fxObj in fxObjs)
            {
                fxObj.GetComponent<ParticleSystem>().Clear();
                fxObj.GetComponent<ParticleSystem>().Play();
            }
            foreach (GameObject fxObj in fxObjsNoClearing)
            {
                fxObj.GetComponent<ParticleSystem>().Play();
            }

            bool inverse = GetComponent<AWeaponController>().graphicInverse;
            Transform graphic = GetComponent<AWeaponController>().graphicTransform;
            // Recoil is added straight to raw quaternion components: to x when the graphic is
            // inverted and to z otherwise, plus a sideways change to w. With verticalRecoil 1, the
            // vertical add falls between 0.01 and 0.02.
            if (inverse)
            {
                graphic.localRotation =
                    new Quaternion(
                        graphic.localRotation.x -
                        Random.Range(verticalRecoil / 2, verticalRecoil) / 50,
                        graphic.localRotation.y,
                        graphic.localRotation.z,
                        graphic.localRotation.w + Random.Range(-leftRecoil, rightlRecoil) / 50
                    );
            }
            else
            {
                graphic.localRotation =
                    new Quaternion(
                        graphic.localRotation.x,
                        graphic.localRotation.y,
                        graphic.localRotation.z +
                        Random.Range(verticalRecoil / 2, verticalRecoil) / 50,
                        graphic.localRotation.w + Random.Range(-leftRecoil, rightlRecoil) / 50
                    );
            }
        }

        lastShotTime = Time.time;
    }

    public void SingleFire()
    {
        // When the clip isn't ready, the press only plays the empty sound; when it is ready but
        // within singleFireSpeed of the last shot, nothing happens. With singleFireSpeed 1 and a
        // shot at 5 s, the next press counts after 6 s.
        if (A_Clip.ready)
        {
            if (Time.time - lastShotTime > singleFireSpeed)
            {
                Fire();
                Camera
                    .main
                    .GetComponent<GameController>()
                    .clip.GetComponent<A_Clip>()
                    .StartProcess(singleFireSpeed);
                A_Experience.IncreaseXp(2);
                if (shots.Length > 0)
                {
                    AudioClip clp = shots[Random.Range(0, shots.Length)];
                    if (clp != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(clp);
                    }
                }
            }
        }
        else
        {
            if (outOfAmmo != null)
                GetComponent<AudioSource>().PlayOneShot(outOfAmmo);
        }

        // Checked after either branch, so the press that spends the last bullet, or any press on
        // an empty magazine, starts the reload.
        if (currentBulletsCount <= 0)
            FullReload();
    }

    public void StartAutoFire()
    {
        // Stops every coroutine on this weapon first, so at most one FireAuto runs and no
        // FireMultiple burst continues.
        StopAllCoroutines();

        // Uses the single-shot cooldown, which Awake sets equal to autoFireSpeed when a rate of
        // fire is given.
        if (Time.time - lastShotTime > singleFireSpeed)
        {
            StartCoroutine("FireAuto");
        }
        else
        {
            if (outOfAmmo != null)
                GetComponent<AudioSource>().PlayOneShot(outOfAmmo);
        }
    }

    /// <summary>
    /// Ends an automatic burst on release, but only in Automatic mode and outside a reload. It
    /// stops the coroutine and audio, plays the end sound autoFireSpeed seconds into the clip if
    /// shots remain and a burst ran, and reloads an empty magazine. fire is cleared in every case.
    /// </summary>
    public void StopAutoFire()
    {
        if (currentFiremode == Firemode.Automatic)
        {
            if (!A_Clip.reloading)
            {
                StopCoroutine("FireAuto");

                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Stop();

                if (currentBulletsCount > 0 && fire)
                {
                    if (autoFireEnd != null)
                    {
                        PlaySoundInterval(autoFireEnd, autoFireSpeed);
                    }
                    else
                    {
                        PlaySoundInterval(shots[Random.Range(0, shots.Length)], autoFireSpeed);
                    }
                }

                if (currentBulletsCount <= 0)
                    FullReload();
            }
        }
        fire = false;
    }

    /// <summary>
    /// Same as StopAutoFire, but it ignores the reloading flag and plays the end sound from its
    /// start; FireAuto calls it when the magazine runs dry.
    /// </summary>
    public void StopAutoFireNoCheck()
    {
        if (currentFiremode == Firemode.Automatic)
        {
            StopCoroutine("FireAuto");

            GetComponent<AudioSource>().loop = false;
            GetComponent<AudioSource>().Stop();

            if (currentBulletsCount > 0 && fire)
            {
                if (autoFireEnd != null)
                    GetComponent<AudioSource>().PlayOneShot(autoFireEnd);
                else
                {
                    GetComponent<AudioSource>().PlayOneShot(shots[Random.Range(0, shots.Length)]);
                }
            }

            if (currentBulletsCount <= 0)
                FullReload();
        }
        fire = false;
    }

    /// <summary>
    /// Schedules OnEnable, which refills the magazine, after the reload time and runs the clip's
    /// reload progress for that same time. The sound is chosen in this order: shotReload, then
    /// reload, then none.
    /// </summary>
    public void FullReload()
    {
        // A nonzero reloadTimeEmpty always sets the time. Otherwise the time comes from the chosen
        // sound: clips longer than 1.5 s use their length minus 0.5 (a 2.3 s clip gives 1.8 s),
        // and shorter clips or no sound give 1 s.
        float time = reloadTimeEmpty;
        if (shotReload != null)
        {
            PlaySoundInterval(shotReload, autoFireSpeed);
            if (time == 0)
                time = shotReload.length > 1.5f ? shotReload.length - .5f : 1f;

            Invoke("OnEnable", time);
            Camera.main.GetComponent<GameController>().clip.GetComponent<A_Clip>().StartProcess(time, true);
        }
        else
        {
            if (reload != null)
            {
                GetComponent<AudioSource>().PlayOneShot(reload);
                if (time == 0)
                    time = reload.length > 1.5f ? reload.length - .5f : 1f;

                Invoke("OnEnable", time);
                Camera.main.GetComponent<GameController>().clip.GetComponent<A_Clip>().StartProcess(time, true);
            }
            else
            {
                if (time == 0)
                    time = 1f;
                Invoke("OnEnable", time);
                Camera.main.GetComponent<GameController>().clip.GetComponent<A_Clip>().StartProcess(time, true);
            }
        }
    }

    /// <summary>
    /// Trigger handler: it ignores presses while the clip isn't ready or a reload runs, cuts off
    /// any playing sound and rewinds the source, then dispatches by fire mode. Automatic starts a
    /// burst, double barrel fires two shots, and every other mode goes through SingleFire.
    /// </summary>
    public void DefaultFire()
    {
        if (A_Clip.ready && !A_Clip.reloading)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().time = 0;
            switch (currentFiremode)
            {
                case Firemode.Automatic:
                    StartAutoFire();
                    break;
                case Firemode.BoltAction:
                    SingleFire();
                    break;
                case Firemode.DoubleAction:
                    SingleFire();
                    break;
                case Firemode.SingleAction:
                    SingleFire();
                    break;
                case Firemode.SemiAutomatic:
                    SingleFire();
                    break;
                case Firemode.SingleShot:
                    SingleFire();
                    break;
                case Firemode.LeverAction:
                    SingleFire();
                    break;
                case Firemode.PumpAction:
                    SingleFire();
                    break;
                case Firemode.SingleBarrelFire:
                    SingleFire();
                    break;
                case Firemode.DoubleBarrelFire:
                    // Double barrel fires both barrels 0.2 s apart and then always reloads; the clip is
                    // not ready meanwhile, so a press during the burst is ignored.
                    A_Clip.ready = false;
                    StartCoroutine(FireMultiple(2, 0.2f));
                    break;
            }
        }
    }

    /// <summary>
    /// Swaps the weapon source's clip, turns looping off and plays it once, starting fromSeconds
    /// into the clip.
    /// </summary>
    private void PlaySoundInterval(AudioClip clp, float fromSeconds)
    {
        GetComponent<AudioSource>().loop = false;
        GetComponent<AudioSource>().clip = clp;
        GetComponent<AudioSource>().time = fromSeconds;
        GetComponent<AudioSource>().Play();
    }
}
