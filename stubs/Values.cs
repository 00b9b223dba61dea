// Stand-in for the Unity engine's value types and static services: vectors, colours, Mathf, Random,
// Time, Input (the device's accelerometer), Screen, PlayerPrefs (in memory), Application, Debug,
// Resources and the attributes the scripts carry. RemoteSettings replaces Unity's remote-settings
// server with a local file of key=value lines named by the environment variable REMOTE_SETTINGS_FILE.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y) : this(x, y, 0) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }

        public void Normalize()
        {
            float length = (float)System.Math.Sqrt(sqrMagnitude);
            this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : zero;
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * System.Math.Clamp(t, 0f, 1f); }
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 1 and reseeded by Host.Reset, so every run draws the same
        /// numbers. Unity seeds differently on each launch.
        /// </summary>
        internal static System.Random generator = new System.Random(1);
        public static int Range(int min, int max) { return min < max ? generator.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + (max - min) * generator.Next(1 << 24) / ((1 << 24) - 1f); }
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Input
    {
        /// <summary>The device's accelerometer: the host sets it.</summary>
        public static Vector3 acceleration;
    }

    public static class Screen
    {
        public static int width = 1280, height = 800;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class RemoteSettings
    {
        internal static Dictionary<string, string> values;

        static string Get(string key)
        {
            if (values == null)
                ForceUpdate();
            return values.TryGetValue(key, out string v) ? v : null;
        }

        /// <summary>Reads the file named by REMOTE_SETTINGS_FILE again; no file gives the defaults.</summary>
        public static void ForceUpdate()
        {
            string file = System.Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");
            values = (System.IO.File.Exists(file) ? System.IO.File.ReadAllLines(file) : new string[0])
                .Where(line => line.Contains('='))
                .Select(line => line.Split('=', 2))
                .GroupBy(kv => kv[0].Trim())
                .ToDictionary(g => g.Key, g => g.Last()[1].Trim());
        }

        public static int GetInt(string key, int defaultValue) { return int.TryParse(Get(key), out int v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }
        public static bool GetBool(string key, bool defaultValue) { return bool.TryParse(Get(key), out bool v) ? v : defaultValue; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value: always LinuxPlayer, whatever the machine. Unity reports the
        /// platform the player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>The bundle id: the host sets it.</summary>
        public static string identifier = "";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The device's browser: prints the address.</summary>
        public static void OpenURL(string url) { Host.Print("open " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message?.ToString()); }
        public static void LogError(object message) { Host.errors++; Host.Print("error: " + message); }
        public static void LogException(System.Exception e) { Host.errors++; Host.Print(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim()); }
    }

    public static class Resources
    {
        /// <summary>Inactive objects and prefabs too, as an array of the element type.</summary>
        public static Object[] FindObjectsOfTypeAll(System.Type type)
        {
            // Only components are searched. Asking for GameObject or an asset type gives an empty
            // array here, while Unity also returns loaded GameObjects and assets.
            List<Component> found = Host.objects.SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
            System.Array array = System.Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                array.SetValue(found[i], i);
            return (Object[])array;
        }
    }

    public class SpaceAttribute : System.Attribute { }

    public class ExecuteInEditModeAttribute : System.Attribute { }
}
