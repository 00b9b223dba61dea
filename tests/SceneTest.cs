using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scene on a reset engine, with the game's statics back at their
/// start, and reads what the game printed.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();
    protected GameObject root;

    protected SceneTest()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", null);
        (A_Experience.playerLevel, A_Experience.progressBar, A_Btn.adsCounter, InfoController.infoMode) = (1, 0, 0, false);
        (A_Clip.ready, A_Clip.reloading, A_RemoteSettingsController.currentBundle) = (false, false, "0");
        Console.SetOut(printed);
        Console.SetIn(new StringReader(""));
    }

    /// <summary>No test may leave an error the engine logged (an exception in a message, coroutine or Invoke).</summary>
    public void Dispose()
    {
        Console.SetOut(console);
        Assert.True(Host.errors == 0, printed.ToString());
    }

    protected void Load()
    {
        root = Scene.Build();
        Host.Run(0.1f);
    }

    protected GameObject Find(string path)
    {
        return path == "weapon" ? AWeaponController.CurrentWeapon : root.transform.Find(path).gameObject;
    }

    protected T Get<T>(string path)
    {
        return Find(path).GetComponent<T>();
    }

    protected string Text(string path)
    {
        return Get<UnityEngine.UI.Text>(path).text;
    }

    /// <summary>What the game printed since the last call.</summary>
    protected string Printed()
    {
        string text = printed.ToString();
        printed.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>Holds the device at this acceleration along z for the given time.</summary>
    protected static void Tilt(float z, float seconds)
    {
        Input.acceleration = new Vector3(0, 0, z);
        Host.Run(seconds);
    }

    protected static void Answer(string line)
    {
        Console.SetIn(new StringReader(line + "\n"));
    }

    protected static void Remote(string lines)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, lines.Replace(";", "\n"));
        Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", file);
        RemoteSettings.ForceUpdate();
    }

    protected void Switch(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Get<WeaponSwitcher>("Canvas/WeaponSwitcher").SwitchRight();
            Host.Run(0.1f);
        }
    }
}
