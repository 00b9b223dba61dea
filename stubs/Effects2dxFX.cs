// Stand-in for 2dxFX, a renderer's sprite effects: the components hold the values the scripts drive.
using UnityEngine;

public class _2dxFX_HSV : MonoBehaviour
{
    public float _Alpha = 1f;
    public float _HueShift;
}

public class _2dxFX_DesintegrationFX : MonoBehaviour
{
    public float Desintegration;
}

public class _2dxFX_EnergyBar : MonoBehaviour
{
    public float BarProgress;
}
