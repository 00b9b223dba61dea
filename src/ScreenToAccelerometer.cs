/*
 * Moves a UI element's pivot by smoothed device tilt and zeroes its offsets every frame. Start
 * enlarges the scale once by value on x and y.
 */
using UnityEngine;

public class ScreenToAccelerometer : MonoBehaviour
{
    Vector2 pivotSource;
    private float myXaccel;
    private float myYaccel;
    public float value = 0.1f;
    public float smoothSpeed = 1;
    // Use this for initialization
    public void Start()
    {
        pivotSource = this.GetComponent<RectTransform>().pivot;
        transform.localScale = new Vector3(transform.localScale.x + value, transform.localScale.y + value, transform.localScale.z);
    }

    void LateUpdate()
    {
        Vector3 dir = Input.acceleration;
        dir.Normalize();
        // The Lerp factor is smoothSpeed times deltaTime. At 1 and 0.016 s, each frame moves about
        // 1.6% toward the new reading.
        myXaccel = Mathf.Lerp(myXaccel, dir.x, smoothSpeed * Time.deltaTime);
        myYaccel = Mathf.Lerp(myYaccel, dir.y, smoothSpeed * Time.deltaTime);

        // Each normalized component is within -1..1, so the pivot moves at most 0.5 from its
        // starting point.
        this.GetComponent<RectTransform>().pivot = new Vector2(pivotSource.x + myXaccel / 2, pivotSource.y + myYaccel / 2);
        this.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        this.GetComponent<RectTransform>().offsetMin = Vector2.zero;
    }
}
