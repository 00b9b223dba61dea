using UnityEngine;

using DeadMosquito.AndroidGoodies;

public class a_ConfBasicFunction : MonoBehaviour
{
    public static float sensetivityFactor = 10f;

    public void FlashlightEnable()
    {
        AGFlashLight.Enable();
    }

    public void FlashlightDisable()
    {
        AGFlashLight.Disable();
    }

    /// <summary>
    /// A flash: the torch goes on and off again after time seconds.
    /// </summary>
    public void FlashlightEnable(float time)
    {
        FlashlightEnable();
        Invoke("FlashlightDisable", time);
    }

    public void FlashlightDisable(float time)
    {
        Invoke("FlashlightDisable", time);
    }

    public void DoVibrate(long milliseconds)
    {
        AGVibrator.Vibrate(milliseconds);
    }
}
