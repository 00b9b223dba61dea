/*
 * Reads commands from standard input, splits each line into words, echoes it and hands it to Run.
 * Run acts on the scene in two ways. Find turns a path or the word weapon into an object. Call
 * invokes a component member by reflection, after Convert has turned each word into the
 * parameter's type. Scene.Build must have set root before any command runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the scene, runs frames and turns typed commands, one a line, into
/// what a player does. It ends at the end of input, with exit code 1 if a command or the engine failed.
/// </summary>
public static class Program
{
    static GameObject root;
    static int failures;

    public static int Main()
    {
        root = Scene.Build();
        // Runs the scene before the first command, the same as a "wait 0.1" line, so Start has run
        // by the time commands arrive.
        Host.Run(0.1f);
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            // A word is either a double-quoted run or a run of non-space characters, and quotes
            // are trimmed. For example, call Info SetText "two words" gives four words, the last
            // one being two words.
            string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
            if (words.Length == 0 || words[0].StartsWith('#'))
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                failures++;
                // Reflection's Invoke wraps an exception thrown inside the member, so the inner
                // exception's message is shown when there is one.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
        Console.WriteLine("end: " + failures + " failed commands, " + Host.errors + " engine errors");
        return failures + Host.errors == 0 ? 0 : 1;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "call":
                Call(Find(words[1]), words[2], words.Skip(3).ToArray());
                // Only call runs a frame by itself, so its effects are processed before the next
                // command; tilt, net and screen just set values.
                Host.Frame();
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "show":
                Show(Find(words[1]).transform, "");
                break;
            case "net":
                Application.internetReachability = words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "screen":
                Host.SetScreen(int.Parse(words[1]), int.Parse(words[2]));
                break;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>"weapon" is the current weapon; otherwise a path from the scene's root, or from the first object named by its first part.</summary>
    static GameObject Find(string path)
    {
        // If the whole path resolves below the root, the root is the start. Otherwise the first
        // object named like the path's first part, found depth-first, lends its parent as the
        // start. For Info/WeaponCard the search finds Info under Canvas and resolves the path from
        // Canvas. Prefabs is the root's first child, so its objects win over later ones with the
        // same name.
        Transform from = root.transform.Find(path) != null ? root.transform : Search(root.transform, path.Split('/')[0])?.transform.parent;
        // The word weapon skips the path lookup and fails when no weapon has been enabled yet.
        GameObject found = path == "weapon" ? AWeaponController.CurrentWeapon : from?.Find(path)?.gameObject;
        return found ?? throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Depth-first in child order; the starting transform itself is never compared.
    /// </summary>
    static GameObject Search(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            GameObject found = child.name == name ? child.gameObject : Search(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    static Component[] Components(GameObject go)
    {
        // Scans every loaded component, which includes those on inactive objects, and keeps the
        // ones on go.
        return Resources.FindObjectsOfTypeAll(typeof(Component)).Cast<Component>().Where(c => c.gameObject == go).ToArray();
    }

    /// <summary>A public method of a component of the object, or a field or property set.</summary>
    static void Call(GameObject go, string member, string[] values)
    {
        // Components are tried in the order Components returns them. On each component, methods
        // come before fields and properties, and the first member that fits wins.
        foreach (Component c in Components(go))
        {
            // Overloads are picked by name and argument count, so AddGold 50 reaches AddGold(int)
            // and AddGold 50 true reaches AddGold(int, bool).
            foreach (MethodInfo method in c.GetType().GetMethods().Where(m => m.Name == member && m.GetParameters().Length == values.Length))
            {
                object[] args;
                try
                {
                    args = method.GetParameters().Select((p, i) => Convert(values[i], p.ParameterType)).ToArray();
                }
                catch (FormatException)
                {
                    // A word that doesn't parse as this overload's types moves on to the next
                    // candidate; other conversion errors end the command.
                    continue;
                }
                method.Invoke(c, args);
                return;
            }
            FieldInfo field = c.GetType().GetField(member);
            PropertyInfo property = c.GetType().GetProperty(member);
            if (values.Length == 1 && field != null)
            {
                field.SetValue(c, Convert(values[0], field.FieldType));
                return;
            }
            if (values.Length == 1 && property != null && property.CanWrite)
            {
                property.SetValue(c, Convert(values[0], property.PropertyType));
                return;
            }
        }
        throw new ArgumentException("no member " + member + " on " + go.name);
    }

    static object Convert(string value, Type type)
    {
        // Enums take a member name, and a Sprite is a new one carrying only that name. GameObject
        // and Component arguments are paths for Find, and the component is the first one of the
        // parameter's type on that object.
        if (type.IsEnum)
            return Enum.Parse(type, value);
        if (type == typeof(Sprite))
            return new Sprite { name = value };
        if (type == typeof(GameObject))
            return Find(value);
        if (typeof(Component).IsAssignableFrom(type))
            return Components(Find(value)).First(type.IsInstanceOfType);
        // Anything else goes through ChangeType, e.g. 0.5 to float or true to bool; text that
        // doesn't fit throws FormatException, which Call treats as a mismatch.
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Active state, scale, rotation, pivot, anchors, texts, fills and colours of the object and its children.</summary>
    static void Show(Transform t, string indent)
    {
        string line = indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)");
        // Values are compared by their printed text, so a difference too small to print counts as
        // the default and is left out.
        if (t.localScale.ToString() != Vector3.one.ToString())
            line += " scale=" + t.localScale;
        if (t.localEulerAngles.ToString() != Vector3.zero.ToString())
            line += " rotation=" + t.localEulerAngles;
        if (t is RectTransform rect)
        {
            string centre = new Vector2(0.5f, 0.5f).ToString();
            if (rect.pivot.ToString() != centre)
                line += " pivot=" + rect.pivot;
            if (rect.anchorMin.ToString() != centre || rect.anchorMax.ToString() != centre)
                line += " anchors=" + rect.anchorMin + "-" + rect.anchorMax;
        }
        // Each component adds at most one entry, chosen by the first type it matches. Numbers use
        // 0.##, so 0.333 prints as 0.33 and 1 as 1.
        foreach (Component c in Components(t.gameObject))
        {
            if (c is Text text)
                line += " text=\"" + text.text + "\" " + text.color;
            else if (c is Image image)
                line += " fill=" + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " " + image.color;
            else if (c is _2dxFX_EnergyBar bar)
                line += " bar=" + bar.BarProgress.ToString("0.##", CultureInfo.InvariantCulture);
            else if (c is _2dxFX_DesintegrationFX desintegration)
                line += " desintegration=" + desintegration.Desintegration.ToString("0.##", CultureInfo.InvariantCulture);
            else if (c is _2dxFX_HSV hsv)
                line += " hue=" + hsv._HueShift.ToString("0.##", CultureInfo.InvariantCulture);
            else if (c is Scrollbar scrollbar)
                line += " value=" + scrollbar.value.ToString("0.##", CultureInfo.InvariantCulture);
        }
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), indent + "  ");
    }
}
