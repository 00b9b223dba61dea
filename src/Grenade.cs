using UnityEngine;

/// <summary>
/// A grenade with a timer is a timed bomb; without one it explodes countdown seconds after the throw.
/// </summary>
public class Grenade : MonoBehaviour
{
    public GameObject timer;
    public float countdown;
}
