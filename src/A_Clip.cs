/*
 * Animates a reload bar over a given time and reports readiness through static flags shared by all
 * instances.
 */
using UnityEngine;
using System.Collections;

public class A_Clip : MonoBehaviour
{
    public UnityEngine.UI.Image fill;
    public int charge;
    public static bool ready, reloading;

	public void StartProcess(float time)
	{
		ready = true;
		StopAllCoroutines();
		StartCoroutine(Process(time));
	}

    public void StartProcess(float time, bool reload)
    {
        if (reload)
        {
            reloading = true;
        }
        ready = true;
        StopAllCoroutines();
        StartCoroutine(Process(time));
    }

    public IEnumerator Process(float time)
    {
        // StartCoroutine runs this up to its first yield at once, so ready is already false when
        // StartProcess returns; fill rises 0.022/time per step for time + 0.2 s, then snaps to 1.
        ready = false;
        fill.fillAmount = 0;
		float startTime = Time.time;
        while ((Time.time - startTime) < (time + 0.2f))
        {
            fill.fillAmount += 0.022f/time;
            yield return new WaitForSeconds(0.01f * Time.deltaTime);
        }
        fill.fillAmount = 1;
        ready = true;
        if (reloading)
        {
            reloading = false;
        }
    }
}
