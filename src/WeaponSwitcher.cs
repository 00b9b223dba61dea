/*
 * Keeps one live weapon instance under weaponsParent and steps through the prefab list with
 * wraparound, destroying the old instance and instantiating the next one.
 */
using UnityEngine;

public class WeaponSwitcher : MonoBehaviour
{
    public Transform weaponsParent;
    public GameObject[] prefabs;
    /// <summary>
    /// Index of the prefab currently shown; it starts at 0 to match Start.
    /// </summary>
    private int number;
    private GameObject currentPrefab;

    public void Start()
    {
        if (prefabs[0] != null)
        {
            currentPrefab = Instantiate(prefabs[0], weaponsParent);
            currentPrefab.SetActive(true);
        }
    }

    /// <summary>
    /// Moves to the next prefab, wrapping from the last to the first: with 3 prefabs, index 2 goes
    /// to 0.
    /// </summary>
    public void SwitchRight()
    {
        if (number < prefabs.Length - 1)
        {
            // Deactivating first takes the old weapon out of play in this frame, since Destroy
            // only completes at the end of the frame.
            currentPrefab.SetActive(false);
            Destroy(currentPrefab);
            number = number + 1;
            currentPrefab = Instantiate(prefabs[number], weaponsParent);
            currentPrefab.SetActive(true);
        }
        else
        {
            currentPrefab.SetActive(false);
            Destroy(currentPrefab);
            number = 0;
            currentPrefab = Instantiate(prefabs[number], weaponsParent);
            currentPrefab.SetActive(true);
        }
    }

    /// <summary>
    /// Mirror of SwitchRight, where index 0 wraps to the last prefab.
    /// </summary>
    public void SwitchLeft()
    {
        if (number > 0)
        {
            currentPrefab.SetActive(false);
            Destroy(currentPrefab);
            number = number - 1;
            currentPrefab = Instantiate(prefabs[number], weaponsParent);
            currentPrefab.SetActive(true);
        }
        else
        {
            currentPrefab.SetActive(false);
            Destroy(currentPrefab);
            number = prefabs.Length - 1;
            currentPrefab = Instantiate(prefabs[number], weaponsParent);
            currentPrefab.SetActive(true);
        }
    }
}
