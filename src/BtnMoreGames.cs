/*
 * Opens the developer's store listing through the platform's URL handler.
 */
using UnityEngine;

public class BtnMoreGames : MonoBehaviour
{
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio");
    }
}
