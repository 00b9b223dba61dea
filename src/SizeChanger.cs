/*
 * Each frame sets an independent random scale on each axis within 1 ± value, 0.9 to 1.1 by
 * default.
 */
using UnityEngine;

public class SizeChanger : MonoBehaviour
{

    public float value = 0.1f;

    void Start()
    {

    }
    void Update()
    {
        transform.localScale = new Vector3(UnityEngine.Random.Range(1f - value, 1f + value), UnityEngine.Random.Range(1f - value, 1f + value), UnityEngine.Random.Range(1f - value, 1f + value));
    }
}
