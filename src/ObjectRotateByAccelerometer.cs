/*
 * Tilts the object with the device, mapping acceleration y to rotation about x and acceleration x
 * to rotation about y, scaled by angle.
 */
using UnityEngine;

public class ObjectRotateByAccelerometer : MonoBehaviour
{
    float myXaccel;
    float myYaccel;

    public float angle = 30;
    public float smoothSpeed = 1;
    void LateUpdate()
    {
        var axl = Input.acceleration;
        axl.Normalize();
        // Each frame the value moves smoothSpeed × deltaTime of the way; with angle 30, a steady x
        // of 0.5 settles at -15 degrees about y.
        myXaccel = Mathf.Lerp(myXaccel, axl.x, smoothSpeed * Time.deltaTime);
        myYaccel = Mathf.Lerp(myYaccel, axl.y, smoothSpeed * Time.deltaTime);

        transform.localEulerAngles = new Vector3(-myYaccel * angle, -myXaccel * angle, transform.localEulerAngles.z);
    }
}
