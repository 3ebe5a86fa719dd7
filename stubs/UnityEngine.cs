// Stand-in for the Unity engine: only the members that the game's scripts call, run on a frame
// clock. Host is the one entry for the program that stands in for the player's device: it
// registers the scenes built in code and runs frames. Transforms translate only (a parent's
// rotation and scale don't carry to its children), and a Renderer's bounds are set by whoever
// builds the object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// Truth here is only a null test; in Unity a destroyed object also counts as false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
        public static T FindObjectOfType<T>() where T : Component =>
            Host.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        /// <summary>
        /// Here Destroy removes a component at once, calling nothing on it, and does nothing with a
        /// GameObject; Unity destroys either kind, later in the same frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live) Host.Wake(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => transform.Subtree(false).SelectMany(g => g.components.OfType<T>()).ToArray();

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Refresh(this);
        }

        public void SendMessage(string methodName, object value = null) =>
            SendMessage(methodName, value == null ? new object[0] : new[] { value });
        /// <summary>
        /// Unity has no SendMessage overload taking an array and passes at most one value, where
        /// this one spreads the array over the method's parameters; a method no component has is
        /// skipped silently, while Unity's default SendMessage logs an error.
        /// </summary>
        public void SendMessage(string methodName, object[] values)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
                Host.Call(c, methodName, values);
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName, new object[0], false));
        public void Invoke(string methodName, float time) => Host.Start(this, Host.Delay(time), methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { internal IEnumerator routine; internal MonoBehaviour owner; internal string invoke; internal int frame; internal double wake; }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only direct children are matched by exact name; Unity's Transform.Find also takes a path
        /// such as a/b.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(t => t.name == name);
        internal IEnumerable<GameObject> Subtree(bool inactive) =>
            new[] { gameObject }.Concat(children.Where(c => inactive || c.gameObject.activeSelf).SelectMany(c => c.Subtree(inactive)));
    }

    public class RectTransform : Transform { public Vector2 anchoredPosition; }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }
    public class Renderer : Component { public Bounds bounds; }
    public class SpriteRenderer : Renderer { public Color color = Color.white; public Sprite sprite; }
    public class TextMesh : Component { public Color color = Color.white; public string text; }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play sets isPlaying even on a disabled source, and nothing clears it; in Unity a
        /// disabled source doesn't play, and isPlaying turns false when playback ends or Stop is
        /// called.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public void Encapsulate(Bounds b)
        {
            Vector3 min = center - extents, max = center + extents, bmin = b.center - b.extents, bmax = b.center + b.extents;
            min = new Vector3(Math.Min(min.x, bmin.x), Math.Min(min.y, bmin.y), Math.Min(min.z, bmin.z));
            max = new Vector3(Math.Max(max.x, bmax.x), Math.Max(max.y, bmax.y), Math.Max(max.z, bmax.z));
            center = (min + max) * 0.5f;
            extents = (max - min) * 0.5f;
        }
    }

    public struct RaycastHit { }

    public static class Mathf
    {
        public static float Max(params float[] values) => values.Max();
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run; Unity's PlayerPrefs are written to disk
        /// and survive a restart.
        /// </summary>
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => saved.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static bool HasKey(string key) => saved.ContainsKey(key);
        public static void DeleteAll() => saved.Clear();
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly Host.Step, 0.02 seconds; in Unity deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => Host.Step;
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer }
    /// <summary>
    /// Always LinuxPlayer here, whatever machine runs it; Unity reports the actual platform.
    /// </summary>
    public static class Application { public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer; }

    public static class Input
    {
        internal static bool held, down, up;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    /// <summary>The host's part: scenes registered by name, frames run at a fixed step, the mouse.</summary>
    public static class Host
    {
        public const float Step = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static readonly HashSet<Component> awoken = new HashSet<Component>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static string pending;
        static int frame;
        static bool building;
        internal static double now => frame * (double)Step;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Moves the mouse, pressing or releasing its button: seen by Input on the next frame.</summary>
        public static void Mouse(Vector3 position, bool held)
        {
            Input.mousePosition = position;
            if (held != Input.held) { Input.down = held; Input.up = !held; }
            Input.held = held;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0; n--)
            {
                frame++;
                if (pending != null) Load();
                foreach (var c in unstarted.ToList())
                    if (c.gameObject.live && c.enabled && unstarted.Remove(c)) Call(c, "Start", new object[0]);
                foreach (var c in objects.Where(g => g.live).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                    if (c.enabled && !unstarted.Contains(c) && c.gameObject.live && c.gameObject.components.Contains(c)) Call(c, "Update", new object[0]);
                Input.down = Input.up = false;
                foreach (var r in routines.ToList())
                    if (routines.Contains(r) && frame >= r.frame && now >= r.wake - 1e-4) Resume(r);
            }
        }

        static void Load()
        {
            string name = pending;
            pending = null;
            if (!scenes.ContainsKey(name)) { Debug.Log($"Scene '{name}' couldn't be loaded: it is not registered."); return; }
            foreach (var g in objects.Where(g => g.live))
            {
                g.live = false;
                // Leaving a scene calls only OnDisable; Unity also calls OnDestroy on the unloaded
                // scene's scripts.
                foreach (var c in g.components.OfType<MonoBehaviour>().ToList()) Call(c, "OnDisable", new object[0]);
            }
            routines.Clear();
            unstarted.Clear();
            awoken.Clear();
            objects = new List<GameObject>();
            building = true;
            scenes[name]();
            building = false;
            foreach (var g in objects.ToList()) Refresh(g);
        }

        internal static void Refresh(GameObject root)
        {
            if (building) return;
            foreach (var g in root.transform.Subtree(true).ToList())
            {
                bool should = g.activeInHierarchy && objects.Contains(g);
                if (should == g.live) continue;
                g.live = should;
                // Deactivating stops the object's coroutines; its pending Invoke calls stay.
                if (!should) routines.RemoveAll(r => r.owner.gameObject == g && r.invoke == null);
                foreach (var c in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (should) Wake(c);
                    else Call(c, "OnDisable", new object[0]);
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            if (awoken.Add(m)) { Call(m, "Awake", new object[0]); unstarted.Add(m); }
            if (m.enabled) Call(m, "OnEnable", new object[0]);
        }

        internal static IEnumerator Delay(float seconds) { yield return new WaitForSeconds(seconds); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string invoke)
        {
            var r = new Coroutine { owner = owner, routine = routine, invoke = invoke };
            routines.Add(r);
            Resume(r);
            return r;
        }

        static void Resume(Coroutine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.Log($"{e.GetType().Name}: {e.Message}"); more = false; }
            if (!more)
            {
                routines.Remove(r);
                if (r.invoke != null) Call(r.owner, r.invoke, new object[0]);
                return;
            }
            r.frame = frame + 1;
            r.wake = now + (r.routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        /// <summary>Calls a method by name, private or public, as SendMessage and Invoke do; a method that
        /// returns IEnumerator is started as a coroutine. No such method: nothing happens. An exception
        /// is logged and the frame goes on, as in the engine.</summary>
        internal static object Call(MonoBehaviour target, string name, object[] args, bool start = true)
        {
            var key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                var named = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                    .Where(x => x.Name == name && x.DeclaringType != typeof(MonoBehaviour)).ToList();
                methods[key] = m = named.FirstOrDefault(x => x.GetParameters().Length == args.Length) ?? named.FirstOrDefault();
            }
            if (m == null) return null;
            var ps = m.GetParameters();
            var values = ps.Select((p, i) => i >= args.Length ? (p.HasDefaultValue ? p.DefaultValue : null)
                : args[i] is IConvertible && p.ParameterType.IsPrimitive ? Convert.ChangeType(args[i], p.ParameterType) : args[i]).ToArray();
            object result;
            try { result = m.Invoke(m.IsStatic ? null : target, values); }
            catch (Exception e)
            {
                e = e.InnerException ?? e;
                Debug.Log($"{e.GetType().Name}: {e.Message}");
                return null;
            }
            if (start && result is IEnumerator routine) target.StartCoroutine(routine);
            return result;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        float fadeFrom, fadeTo, fadeTime, fadeElapsed;

        /// <summary>Fades the colour's alpha to the given value over the given time.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // The fade is applied to color.a and ignoreTimeScale is ignored; Unity's
            // CrossFadeAlpha tweens the CanvasRenderer's alpha and leaves color unchanged.
            fadeFrom = color.a; fadeTo = alpha; fadeTime = duration; fadeElapsed = 0;
            if (duration <= 0) color.a = alpha;
        }

        void Update()
        {
            if (fadeElapsed >= fadeTime) return;
            fadeElapsed += Time.deltaTime;
            color.a = fadeFrom + (fadeTo - fadeFrom) * Math.Min(1, fadeElapsed / fadeTime);
        }
    }

    public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.pending = sceneName;
    }
}
