/*
 * Flashes a blaster bullet by ramping the _Alpha of its _2dxFX_HSV component up and then down,
 * then deactivates the object so it can be enabled again.
 */
using UnityEngine;
using System.Collections;

public class A_BlasterBullet : MonoBehaviour
{
    float bulletspeed = 3.5f, approximation = 0.25f;

    void OnEnable()
    {
        StartCoroutine("Fire");
    }

    IEnumerator Fire()
    {
        bool bulletFlareUp = true;
        while (true)
        {
            if (bulletFlareUp)
            {
                GetComponent<_2dxFX_HSV>()._Alpha += bulletspeed * 0.1f;
                // Starting from 0, alpha goes 0.35, 0.70, 1.05 (at least 0.75, so it turns), 0.70,
                // 0.35, about 0 (at most 0.25), then snaps to 0.
                if (GetComponent<_2dxFX_HSV>()._Alpha >= 1f - approximation)
                {
                    bulletFlareUp = false;
                }
            }
            else
            {
                GetComponent<_2dxFX_HSV>()._Alpha -= bulletspeed * 0.1f;
                if (GetComponent<_2dxFX_HSV>()._Alpha <= approximation)
                {
                    GetComponent<_2dxFX_HSV>()._Alpha = 0;
                    break;
                }
            }
            yield return new WaitForSeconds(0.01f);
        }
        gameObject.SetActive(false);
    }
}
