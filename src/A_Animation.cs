/*
 * Animates an object's x and y scale linearly from its current scale over a given time in a
 * coroutine, keeping z.
 */
using UnityEngine;
using System.Collections;

public class A_Animation : MonoBehaviour
{
    /// <summary>
    /// Scales target to (x, y) over time seconds.
    /// </summary>
    public void AnimateToTarget(GameObject target, float x, float y, float time)
    {
        StartCoroutine(Scale(target.transform, x, y, time));
    }

    IEnumerator Scale(Transform target, float x, float y, float time)
    {
        Vector3 from = target.localScale;
        // A time of zero or less skips the loop; the last line sets the exact end scale.
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            target.localScale = new Vector3(Mathf.Lerp(from.x, x, t / time), Mathf.Lerp(from.y, y, t / time), from.z);
            yield return null;
        }
        target.localScale = new Vector3(x, y, from.z);
    }
}
