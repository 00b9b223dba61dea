// Stand-in for Android Goodies, the device's dialogs, permissions, torch and vibrator. There is no
// Android device here: a dialog is printed and its answer (a button's number or label) is read from
// standard input; the torch and the vibrator print what they do.
using System;
using UnityEngine;

namespace DeadMosquito.AndroidGoodies
{
    public enum AGDialogTheme { Default, Light, Dark }

    public static class AGAlertDialog
    {
        public static void ShowMessageDialog(string title, string message, string positiveButtonText, Action onPositiveButtonClick,
            string negativeButtonText, Action onNegativeButtonClick, string neutralButtonText, Action onNeutralButtonClick,
            Action onDismiss, AGDialogTheme theme)
        {
            string[] labels = { positiveButtonText, negativeButtonText, neutralButtonText };
            Action[] actions = { onPositiveButtonClick, onNegativeButtonClick, onNeutralButtonClick };
            Host.Print("dialog " + title + ": " + message);
            for (int i = 0; i < labels.Length; i++)
                if (labels[i] != null)
                    Host.Print("  " + (i + 1) + ") " + labels[i]);
            string answer = Console.In.ReadLine()?.Trim();
            int pressed = Array.FindIndex(labels, l => l != null && string.Equals(l, answer, StringComparison.OrdinalIgnoreCase));
            if (pressed < 0 && int.TryParse(answer, out int number) && number >= 1 && number <= labels.Length && labels[number - 1] != null)
                pressed = number - 1;
            if (pressed < 0)
            {
                Host.Print("dialog dismissed");
                onDismiss?.Invoke();
                return;
            }
            Host.Print("pressed " + labels[pressed]);
            actions[pressed]?.Invoke();
        }
    }

    public static class AGPermissions
    {
        public static bool IsPermissionGranted(string permission) { return false; }
    }

    public static class AGFlashLight
    {
        public static void Enable() { Host.Print("torch on"); }
        public static void Disable() { Host.Print("torch off"); }
    }

    public static class AGVibrator
    {
        public static void Vibrate(long milliseconds) { Host.Print("vibrate " + milliseconds + " ms"); }
    }
}
