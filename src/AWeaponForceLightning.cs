using UnityEngine;
using System.Collections;

public class AWeaponForceLightning : MonoBehaviour
{
    public Color lightningColorStart;
    public Color lightningColorEnd;
    public AudioClip startFire, loopFire, endFire;
    public float fireSpeed;
    /// <summary>
    /// lightningShots is cycled in order and needs at least three entries. lightningShots2 is
    /// picked at random and needs at least two.
    /// </summary>
    public GameObject[] lightningShots, lightningShots2;
    int shotIndex;
    float lastPressTime;

    public void OnEnable()
    {
        foreach (GameObject shot in lightningShots)
        {
            shot.transform.Find("Core").GetComponent<LineRenderer>().startColor = lightningColorStart;
            shot.transform.Find("Core").GetComponent<LineRenderer>().endColor = lightningColorEnd;
        }
        foreach (GameObject shot in lightningShots2)
        {
            shot.transform.Find("Core").GetComponent<LineRenderer>().startColor = lightningColorStart;
            shot.transform.Find("Core").GetComponent<LineRenderer>().endColor = lightningColorEnd;
        }
    }

    IEnumerator ExpLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            A_Experience.IncreaseXp(1);
        }
    }

    // движок стреляния по лайтнингам группа 1 по очереди на 3 электростулба
    IEnumerator LightningFireProcessing()
    {
        while (true)
        {
            DoLightningShot();
            yield return new WaitForSeconds(0.1f);
        }
    }

    // процесс стреляния группы 2 (2 элетростулба, оставляющих лайтнинги, ток каждый цикл рандомно, пока 1 идёт по очереди )
    IEnumerator LightningFireProcessing2()
    {
        while (true)
        {
            DoLightningShot2();
            yield return new WaitForSeconds(0.1f);
        }
    }

    // стрельба группой лайтнингов
    // костыль
    public void DoLightningShot()
    {
        // shotIndex runs 0,1,2. Each step turns off the previous shot, wrapping from 0 to index 2,
        // before showing the next one.
        if (shotIndex == 3)
        {
            shotIndex = 0;
        }
        if (shotIndex == 0)
        {
            lightningShots[2].SetActive(false);
        }
        else
        {
            lightningShots[shotIndex - 1].SetActive(false);
        }
        lightningShots[shotIndex].SetActive(true);
        shotIndex++;
    }

    // стрельба парой лайтнингов
    // костыль
    public void DoLightningShot2()
    {
        int tempZeroOrOne = UnityEngine.Random.Range(0, 2);
        // Switching the object off and back on restarts it, even when the same index is picked
        // twice in a row.
        lightningShots2[tempZeroOrOne].SetActive(false);
        lightningShots2[tempZeroOrOne].SetActive(true);
    }

    public void WeaponButtonDown()
    {
        // Presses that come sooner than fireSpeed seconds after the last accepted one are ignored.
        if ((Time.time - lastPressTime) > fireSpeed)
        {
            lastPressTime = Time.time;

            //Процесс стреляния ДВУМЯ движками
            GetComponent<AudioSource>().PlayOneShot(startFire);
            GetComponent<AudioSource>().Play();
            // Clears any firing loops still running so repeated presses don't stack extra loops.
            StopAllCoroutines();
            StartCoroutine(LightningFireProcessing());
            StartCoroutine(LightningFireProcessing2());
            StartCoroutine(ExpLoop());
        }
    }

    public void WeaponButtonUp()
    {//уничтожение обоих движков стреляний и перебоев звуков огня
        // Stops the lightning loops and the XP loop together.
        StopAllCoroutines();
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().PlayOneShot(endFire);
    }
}
