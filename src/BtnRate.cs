/*
 * Asks the player to rate the game through a native three-button Android dialog. Rate now opens
 * this app's store page through the market scheme and records a "rated" flag; no thanks records
 * only the flag; later just logs.
 */
using UnityEngine;



using DeadMosquito.AndroidGoodies;

public class BtnRate : MonoBehaviour
{
    public void RateThisGame()
    {
        ShowNativeMessage ("If you enjoy using this game, would you mind taking a moment to rate it? it won't take more than a minute. Thank you for your support!"); 
    }


    public void ShowNativeMessage(string message)
    {
        // An empty message falls back to a generic rating prompt.
        if (message == string.Empty)
        {
            message =   "If you enjoy using this app, would you mind taking a moment to rate it? it won't take more than a minute. " +
                        "Thank you for your support!";
        }

        Debug.Log ("native message");
        AGAlertDialog.ShowMessageDialog("Rate this game", message, "RATE NOW",  
            ()=> { RateNow(); }
            , "NO, THANKS",  
            ()=> { NoThanks();}
            ,"LATER",
            ()=>{ Later();},
            null, AGDialogTheme.Light);
    }

    public void RateNow()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        PlayerPrefs.SetInt("rated", 1);
    }

    public void NoThanks()
    {
        PlayerPrefs.SetInt("rated", 1);
    }

    public void Later()
    {
        Debug.Log("later");
    }
}
