/*
 * Every frame, switches off any listed object found active, undoing whatever enabled it.
 */
using UnityEngine;

public class FixFixer : MonoBehaviour
{
    public GameObject[] obj;

    void Update()
    {
        foreach (GameObject _obj in obj)
        {
            if (_obj.activeSelf)
                _obj.SetActive(false);
        }
    }
}
