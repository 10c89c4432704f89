// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, AOT): only the members the game's
// scripts call, plus Host, the host's part that runs frames. A transform hierarchy, frames, coroutines, scenes
// and PlayerPrefs held in memory; nothing is drawn, played or saved to disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace AOT
{
    internal static class Marker { }
}

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static bool constructing;
        internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

        internal static List<MonoBehaviour> Behaviours() => objects.Where(g => g.Live).SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour m) => m.enabled && m.gameObject.Live;

        // One frame: the scene loads asked for before it, Start for the new behaviours, Update, coroutines (one
        // that waits on null, from the next frame on), then the destroys of the frame.
        public static void Frame()
        {
            SceneManagement.SceneManager.Load();
            Flush();
            var waiting = routines.ToList();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour m in all)
            {
                if (!m.started && Runs(m))
                {
                    if (!m.awake) m.Wake();
                    m.started = true;
                    if (m.Call("Start") is IEnumerator routine) m.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour m in all)
            {
                if (m.started && Runs(m)) m.Call("Update");
            }
            // Coroutines of a disabled behaviour are skipped here until it is enabled again; Unity
            // keeps running them and stops them only when the object is deactivated or destroyed.
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r) || !Runs(r.owner) || r.routine.Current is WaitUntil w && !w.predicate()) continue;
                if (r.routine.Current == null && !waiting.Contains(r)) continue;
                // A yielded IEnumerator is not run as a nested coroutine, as Unity would run it;
                // here only null and WaitUntil hold a routine back.
                if (!r.routine.MoveNext()) routines.Remove(r);
            }
            Flush();
        }

        static void Flush()
        {
            while (doomed.Count > 0)
            {
                GameObject g = doomed[0];
                doomed.RemoveAt(0);
                g.Kill();
            }
        }
    }

    public class Object
    {
        string objectName;
        internal bool dead;
        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool Dead => dead;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a is null || a.Dead ? b is null || b.Dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// This takes only a GameObject; Unity's Destroy takes any Object, components included,
        /// plus an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            if (!(obj is null)) Host.doomed.Add(obj);
        }

        /// <summary>
        /// The clone keeps the original's name and gets Awake only in the next Host.Frame. Unity
        /// adds "(Clone)" to the name and wakes an active clone during Instantiate.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Copy(null);
    }

    public class GameObject : Object
    {
        internal List<Component> parts = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Add(new Transform());
            Host.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool Live => active && !dead && (transform.parent is null || transform.parent.gameObject.Live);
        /// <summary>
        /// This only flips the flag, and no OnEnable or OnDisable is ever called here, unlike
        /// Unity. A behaviour that becomes live gets its Awake just before Start in Host.Frame.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            Host.constructing = true;
            T c;
            try { c = Add(new T()); }
            finally { Host.constructing = false; }
            if (c is MonoBehaviour m && Live) m.Wake();
            return c;
        }

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            parts.Add(c);
            return c;
        }

        /// <summary>
        /// A message with no receiver is silently dropped; Unity's default reports an error for it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>().ToList()) m.Call(methodName, value);
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.Live && g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.objects.Where(g => g.Live && g.tag == tag).ToArray();

        internal GameObject Copy(Transform parent)
        {
            GameObject g = new GameObject(name) { tag = tag, active = active };
            foreach (Component c in parts.Skip(1))
            {
                // MemberwiseClone copies references as they are, so a clone's fields still point
                // at the original's objects, such as an Animator's parameter table. Unity copies
                // such state and points references inside the copied hierarchy at the copies.
                Component k = g.Add(c.Clone());
                if (k is MonoBehaviour m) m.awake = m.started = false;
            }
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            g.transform.SetParent(parent);
            foreach (Transform child in transform.children) child.gameObject.Copy(g.transform);
            return g;
        }

        internal void Kill()
        {
            if (dead) return;
            dead = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Kill();
            transform.SetParent(null);
            Host.objects.Remove(this);
            // OnDestroy is called on every behaviour, even on objects never active; Unity calls it
            // only for objects that were once active.
            foreach (MonoBehaviour m in parts.OfType<MonoBehaviour>()) m.Call("OnDestroy");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Dead => gameObject.dead;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        // Runs to its first yield at once; Host.Frame resumes it once a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Host.routines.Add((this, routine));
        }

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => ReferenceEquals(r.owner, this));
        public static void print(object message) => Debug.Log(message);

        internal void Wake()
        {
            awake = true;
            Call("Awake");
        }

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        Transform up;
        internal List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get => up;
            // The setter keeps world position and rotation but not scale; Unity keeps the world
            // scale as well.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform t)
        {
            up?.children.Remove(this);
            up = t;
            up?.children.Add(this);
        }

        public Vector3 position
        {
            // The parent's localScale is ignored here, though Unity's world position includes it.
            get => up is null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are searched, by exact name; Unity's Find also follows paths such
        /// as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.Self ? rotation * translation : translation;
    }

    public enum Space { World, Self }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public record struct Vector2(float x, float y)
    {
        public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(p.x, p.y, p.z);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(half) / axis.magnitude;
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, MathF.Cos(half));
        }

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(Vector3 e) =>
            AngleAxis(e.y, new Vector3(0, 1, 0)) * AngleAxis(e.x, new Vector3(1, 0, 0)) * AngleAxis(e.z, new Vector3(0, 0, 1));

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
        public static float Abs(float f) => MathF.Abs(f);
        public static float Acos(float f) => MathF.Acos(f);
        public static float Tan(float f) => MathF.Tan(f);
        public static float Cos(float f) => MathF.Cos(f);
    }

    public record struct Color(float r, float g, float b, float a = 1)
    {
        public static Color white => new Color(1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public record struct Color32(byte r, byte g, byte b, byte a)
    {
        public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        static byte Byte(float f) => (byte)MathF.Round(Math.Clamp(f, 0, 1) * 255);
    }

    public static class Time
    {
        /// <summary>
        /// This is a settable field that stays at 0.02 s unless set; Unity's is read-only and
        /// measures the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public static class Screen
    {
        static int w = 480, h = 800;
        public static int width { get => Read(w, "width"); set => w = value; }
        public static int height { get => Read(h, "height"); set => h = value; }

        // As in Unity, a component's constructor and field initializers may not read the screen.
        static int Read(int value, string name) => Host.constructing
            ? throw new InvalidOperationException("get_" + name + " is not allowed to be called from a MonoBehaviour constructor (or instance field initializer), call it in Awake or Start instead.")
            : value;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage { English, Turkish }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        public static void Quit()
        {
            // Only the messages are sent and the program keeps running, whereas Unity's player
            // exits.
            foreach (MonoBehaviour m in Host.Behaviours()) m.Call("OnApplicationQuit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        static T Get<T>(string key, T otherwise) => prefs.TryGetValue(key, out object v) && v is T t ? t : otherwise;
        public static int GetInt(string key) => Get(key, 0);
        public static float GetFloat(string key) => Get(key, 0f);
        public static string GetString(string key) => Get(key, "");
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    public class SerializeField : Attribute { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Canvas : Behaviour { }

    public struct AnimatorStateInfo { }

    // No clips are played: the Animator keeps the parameters the scripts set.
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public class Texture
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color;
        }

        /// <summary>
        /// Coordinates out of range throw here; Unity's GetPixel clamps or repeats them according
        /// to the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];

        // Nothing to upload: no graphics device.
        public void Apply() { }
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth;
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public void SetPosition(int index, Vector3 position) => points[index] = position;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true from then on; in Unity it turns false when the clip ends or is
        /// stopped.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class WaitForEndOfFrame { }

    public class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public record struct Scene(string name);

    public static class SceneManager
    {
        static List<string> loaded = new List<string>();
        static List<(string, LoadSceneMode)> asked = new List<(string, LoadSceneMode)>();
        static Scene active;

        // Raised on a load, so the host's part can create the scene's objects.
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        // As in Unity, the scene loads in the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode) => asked.Add((sceneName, mode));

        internal static void Load()
        {
            var now = asked.ToList();
            asked.Clear();
            foreach (var (sceneName, mode) in now)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject g in Host.objects.ToList()) g.Kill();
                    loaded.Clear();
                    active = new Scene(sceneName);
                }
                loaded.Add(sceneName);
                sceneLoaded?.Invoke(new Scene(sceneName), mode);
            }
        }

        public static Scene GetSceneByName(string name) => loaded.Contains(name) ? new Scene(name) : default;
        public static Scene GetActiveScene() => active;

        public static bool SetActiveScene(Scene scene)
        {
            if (!loaded.Contains(scene.name)) return false;
            active = scene;
            return true;
        }
    }
}
