// Stand-in for the Unity engine's sound, animation, effects and camera components. Nothing is heard
// or drawn here: each prints one line of what a player would hear or see, so a run can be read.
// AndroidJavaClass and AndroidJavaObject only compile; the Android branch is not reached here.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A placeholder sound of the given length.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float time;
        bool playing;

        public void Play()
        {
            playing = true;
            Host.Print(name + ": plays " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (playing)
                Host.Print(name + ": stops " + clip?.name);
            playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Host.Print(name + ": sound " + clip?.name); }
    }

    public class Animation : Behaviour
    {
        public bool Play() { Host.Print(name + ": animation"); return true; }
        public bool Play(string animation) { Host.Print(name + ": animation " + animation); return true; }
        public void Stop() { }
    }

    public class ParticleSystem : Component
    {
        public void Clear() { }
        public void Play() { Host.Print(name + ": particles"); }
    }

    public class LineRenderer : Component
    {
        public Color startColor, endColor;
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera.</summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public T GetStatic<T>(string fieldName) { return default(T); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
