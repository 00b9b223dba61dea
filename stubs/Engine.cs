// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour) and for the engine's frame loop, which Host runs. Unity does not run here:
// this calls the scripts' messages, coroutines, Invokes and deferred destroys in the engine's order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied in this stub, because any other Object fails the
            // cast. Unity instead copies a component's whole GameObject and returns the matching
            // component of the copy.
            return (T)(Object)Host.Clone((GameObject)(Object)original, parent);
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Host.destroys.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t)
                            return t;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name, params System.Type[] types)
            : this(name, types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            foreach (System.Type t in types)
                if (!typeof(Transform).IsAssignableFrom(t))
                    AddComponent(t);
        }

        internal GameObject(string name, Transform t)
        {
            this.name = name;
            transform = t;
            t.gameObject = this;
            components.Add(t);
            Host.objects.Add(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component AddComponent(System.Type type)
        {
            Component c = (Component)System.Activator.CreateInstance(type, true);
            c.gameObject = this;
            // As Unity's serializer does, strings, arrays and lists start empty rather than null.
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || f.FieldType.IsGenericType))
                    f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray
                        ? System.Array.CreateInstance(f.FieldType.GetElementType(), 0) : System.Activator.CreateInstance(f.FieldType));
            components.Add(c);
            if (c is MonoBehaviour m)
                Host.Sync(m);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
                return;
            active = value;
            Host.Refresh(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Attach(value);
                Host.Refresh(gameObject);
            }
        }

        internal void Attach(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A child by name, or a path of names split by '/'.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null)
                    return null;
            }
            return t;
        }

        /// <summary>
        /// A root transform has no parent here, so this throws. Unity instead reorders the scene's
        /// root objects.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(index, this);
        }
    }

    /// <summary>
    /// These are plain, independent fields with no layout behind them. In Unity, offsetMin and
    /// offsetMax are derived from anchoredPosition, sizeDelta and pivot.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                enabledFlag = value;
                if (this is MonoBehaviour m && gameObject != null)
                    Host.Sync(m);
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && gameObject.activeInHierarchy; } }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { Host.StopRoutines(this, methodName); }

        public void StopAllCoroutines() { Host.StopRoutines(this, null); }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Call(this, methodName, Time.time + time)); }
    }

    /// <summary>
    /// The host's part, which Unity has no API for: it runs frames at a fixed deltaTime (Start, FixedUpdate,
    /// Update, coroutines, Invokes, LateUpdate, then the destroys), changes the screen size and resets
    /// the engine's state between tests.
    /// </summary>
    public static class Host
    {
        public const float deltaTime = 0.02f;
        /// <summary>Errors the engine logged: exceptions in messages, coroutines and Invokes.</summary>
        public static int errors;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroys = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        static int frame;
        static readonly System.Type[] core = { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        internal sealed class Call
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float at;
            public Call(MonoBehaviour owner, string method, float at) { this.owner = owner; this.method = method; this.at = at; }
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public float resumeAt;
            public int frame;
            public bool stopped;
        }

        /// <summary>Runs frames for the given time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < System.Math.Max(1, (int)System.Math.Round(seconds / deltaTime)); i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time = (float)(frame * (double)deltaTime);
            foreach (MonoBehaviour m in Live())
                if (m.live && !m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            // FixedUpdate runs exactly once per frame, just before Update. Unity runs it on its
            // own fixed timestep, so it can run zero, one or several times in a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour m in Live())
                    if (m.live && m.started)
                        Send(m, message);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed)
                    r.stopped = true;
                else if (!r.stopped && r.frame != frame && Time.time + 1e-4f >= r.resumeAt)
                    Step(r);
            }
            routines.RemoveAll(r => r.stopped);
            foreach (Call call in invokes.Where(c => c.at <= Time.time + 1e-4f).OrderBy(c => c.at).ToList())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed)
                    Send(call.owner, call.method, true);
            }
            foreach (MonoBehaviour m in Live())
                if (m.live && m.started)
                    Send(m, "LateUpdate");
            DestroyPending();
        }

        /// <summary>Drops the scene, PlayerPrefs, time, remote values and the billing handlers.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            frame = 0;
            errors = 0;
            Time.time = 0;
            Time.deltaTime = deltaTime;
            Input.acceleration = Vector3.zero;
            Screen.width = 1280;
            Screen.height = 800;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Random.generator = new System.Random(1);
            PlayerPrefs.values.Clear();
            RemoteSettings.values = null;
            Purchasing.PurchaseManager.Clear();
        }

        /// <summary>The device's screen changes size.</summary>
        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
            foreach (MonoBehaviour m in Live())
                if (m.live)
                    Send(m, "OnRectTransformDimensionsChange");
        }

        internal static void Print(string line) { System.Console.WriteLine(line); }

        static List<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(m => m.live).ToList();
        }

        internal static MethodInfo Method(System.Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (System.Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
                methods[(type, name)] = found;
            }
            return found;
        }

        /// <summary>Calls a message by name; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Send(MonoBehaviour m, string message, bool required = false)
        {
            MethodInfo method = Method(m.GetType(), message);
            if (method == null)
            {
                if (required)
                    Debug.LogError("Trying to Invoke method: " + m.GetType().Name + "." + message + " couldn't be called.");
                return;
            }
            try
            {
                method.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>OnEnable or OnDisable, when the component's live state no longer matches.</summary>
        internal static void Sync(MonoBehaviour m)
        {
            bool want = !m.destroyed && m.enabledFlag && m.gameObject.activeInHierarchy;
            if (want == m.live)
                return;
            if (want && !m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            m.live = want;
            Send(m, want ? "OnEnable" : "OnDisable");
            if (want)
                Send(m, "OnRectTransformDimensionsChange");
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Subtree(child.gameObject))
                    yield return g;
        }

        /// <summary>After an object's active state changes: Awake, then OnEnable or OnDisable, below it.</summary>
        internal static void Refresh(GameObject go)
        {
            List<MonoBehaviour> list = Subtree(go).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour m in list)
                if (!m.awoken && !m.destroyed && m.gameObject.activeInHierarchy)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
            foreach (MonoBehaviour m in list)
                Sync(m);
            foreach (Routine r in routines)
                if (list.Contains(r.owner) && !r.owner.gameObject.activeInHierarchy)
                    r.stopped = true;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            r.frame = frame;
            bool more = false;
            try
            {
                more = r.body.MoveNext();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
            }
            // Any yielded value other than WaitForSeconds resumes on the next frame here. That
            // includes null, a nested IEnumerator and a Coroutine. Unity instead waits for a
            // yielded coroutine to finish before resuming.
            if (!more)
                r.stopped = true;
            else
                r.resumeAt = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && (name == null || r.name == name))
                    r.stopped = true;
        }

        /// <summary>
        /// Copies an object with its children and components. Public fields are copied; references that point
        /// inside the original point into the copy.
        /// </summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            // Only public script fields are copied. A private field marked SerializeField keeps
            // its default in the copy, unlike Unity. A public field of a type Unity does not
            // serialize, such as a dictionary, is shared with the original here. Unity leaves such
            // a field at the value the new component's constructor gives.
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component c)
                    for (System.Type t = c.GetType(); !core.Contains(t); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                            if (f.IsPublic || (t.Assembly == typeof(Object).Assembly && t != typeof(Transform)))
                                f.SetValue(pair.Value, Remap(f.GetValue(c), map));
            copy.transform.parent = parent;
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, (Transform)System.Activator.CreateInstance(original.transform.GetType()));
            copy.active = original.active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Skip(1))
            {
                Component cc = (Component)System.Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                if (c is Behaviour b)
                    ((Behaviour)cc).enabledFlag = b.enabledFlag;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is System.Array array)
            {
                System.Array copy = (System.Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)System.Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Any other reference, such as an instance of a Serializable class, is shared between
            // original and copy here. Unity gives the copy its own instance.
            return value;
        }

        /// <summary>OnDisable, and OnDestroy if it woke, for a component about to be destroyed, while it still reads as alive.</summary>
        static void Disable(MonoBehaviour m)
        {
            if (m.live)
            {
                m.live = false;
                Send(m, "OnDisable");
            }
            if (m.awoken)
                Send(m, "OnDestroy");
        }

        static void DestroyPending()
        {
            List<Object> pending = destroys.ToList();
            destroys.Clear();
            foreach (Object obj in pending)
            {
                if (obj.destroyed)
                    continue;
                if (obj is GameObject go)
                {
                    List<GameObject> tree = Subtree(go).ToList();
                    foreach (MonoBehaviour m in tree.SelectMany(g => g.components).OfType<MonoBehaviour>())
                        Disable(m);
                    go.transform.parent?.children.Remove(go.transform);
                    foreach (GameObject g in tree)
                    {
                        g.destroyed = true;
                        g.components.ForEach(c => c.destroyed = true);
                        objects.Remove(g);
                    }
                }
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour m)
                        Disable(m);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            invokes.RemoveAll(c => c.owner.destroyed);
        }
    }
}
