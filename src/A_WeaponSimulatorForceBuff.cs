/*
 * Holds a force effect while a button is down: ButtonDown shows fx, starts the looping clip set in
 * Start plus an on sound, optionally turns on the flashlight, and grants one experience point per
 * second; ButtonUp undoes each of these and plays off unless noSfxEnd is set.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class A_WeaponSimulatorForceBuff : MonoBehaviour
{
    public bool noSfxEnd;
    public bool flashlight;
    public GameObject fx;
    public AudioClip on, loop, off;

    IEnumerator ExpLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            A_Experience.IncreaseXp(1);
        }
    }

    public void Start()
    {
        GetComponent<AudioSource>().clip = loop;
    }

    public void ButtonDown()
    {
        // Started by name so ButtonUp can stop it with StopCoroutine(string).
        StartCoroutine("ExpLoop");
        fx.SetActive(true);
        if (flashlight)
        {
            Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightEnable();
        }
        GetComponent<AudioSource>().Play();
        GetComponent<AudioSource>().PlayOneShot(on);
    }

    public void ButtonUp()
    {
        StopCoroutine("ExpLoop");
        fx.SetActive(false);
        if (flashlight)
        {
            Camera.main.GetComponent<a_ConfBasicFunction>().FlashlightDisable();
        }
        GetComponent<AudioSource>().Stop();
        if (!noSfxEnd)
        {
            GetComponent<AudioSource>().PlayOneShot(off);
        }
    }
}
