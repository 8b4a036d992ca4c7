// Stand-in for the Unity engine and the phone it runs on (screen, touch, speaker, browser), which
// these machines don't have. It holds only what the game's scripts call, each doing the plain thing
// its name says; what the phone would show or do for a person is one console line. Positions and
// scales are plain world values. Engine runs the frame loop for the host program.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.UI { }

namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Bounds { public Vector3 size; }

    public class GameObject
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal string path => (transform.parent == null ? "" : transform.parent.gameObject.path + "/") + name;

        /// <summary>
        /// This stub matches by name only, unlike Unity, which also reads a name containing "/" as
        /// a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => all.Find(g => g.activeInHierarchy && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (value != activeSelf) Console.WriteLine(path + (value ? " shown" : " hidden"));
            activeSelf = value;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual void Tick(float seconds) { }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Here a child's position is its own world value and doesn't follow its parent, unlike
        /// Unity, where moving a parent moves its children.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent;
        public Transform Find(string name) => GameObject.all.Find(g => g.transform.parent == this && g.name == name)?.transform;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);

        internal void Send(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        internal Vector2 size = new Vector2(1, 1); // the sprite's size in world units
        Color tint = new Color(1, 1, 1, 1);

        public Color color
        {
            get => tint;
            set { if (value.a != tint.a) Console.WriteLine(gameObject.path + " alpha " + value.a); tint = value; }
        }

        public Bounds bounds => new Bounds { size = new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0) };
    }

    public class TextMesh : Component { }

    public static class Screen
    {
        /// <summary>
        /// These are settable fields in this stub, whereas Unity's Screen.width and Screen.height
        /// are read-only.
        /// </summary>
        public static int width = 1080, height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, fieldOfView = 60;

        /// <summary>
        /// This ignores the camera's enabled flag, unlike Unity, which takes the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => GameObject.all.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Screen pixels are measured from the bottom left; the view's height is 2 * orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (p.x - Screen.width / 2f) * unit, at.y + (p.y - Screen.height / 2f) * unit, at.z + p.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p) };
    }

    /// <summary>A ray from origin along the camera's view (+z).</summary>
    public struct Ray { public Vector3 origin; }

    public struct RaycastHit { public Transform transform; }

    /// <summary>A collider is the box of its object's position and scale.</summary>
    public class Collider2D : Component { }

    public class Collider : Component { }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point) => Engine.Hits<Collider2D>(point).FirstOrDefault();
    }

    public static class Physics
    {
        /// <summary>
        /// This tests only the ray's origin against each Collider's box and takes the hit with the
        /// lowest z, ignoring direction and distance, unlike Unity, which casts along the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            Collider nearest = Engine.Hits<Collider>(ray.origin).OrderBy(c => c.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { transform = nearest?.transform };
            return nearest != null;
        }
    }

    public enum TouchPhase { Began, Ended }

    public enum KeyCode { Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static bool down, up;
        internal static KeyCode? key;
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// The button number is ignored here, unlike Unity, where 0, 1 and 2 are separate buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => down;
        public static bool GetMouseButtonUp(int button) => up;
        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public class AudioSource : Behaviour
    {
        internal float length = 1; // the clip's length in seconds
        float played;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Console.WriteLine("sound played: " + gameObject.path);
            isPlaying = true;
            played = 0;
        }

        internal override void Tick(float seconds) => isPlaying = isPlaying && (played += seconds) < length;
    }

    public struct AnimatorStateInfo { public float normalizedTime; }

    public class Animator : Behaviour
    {
        internal float length = 1; // the clip's length in seconds
        float normalizedTime;
        public float speed = 1;

        /// <summary>
        /// This ignores the trigger name and restarts the clip at once, unlike Unity, where a
        /// trigger is a parameter that only a matching transition acts on.
        /// </summary>
        public void SetTrigger(string name) => normalizedTime = 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { normalizedTime = normalizedTime };

        internal override void Tick(float seconds)
        {
            if (enabled && gameObject.activeInHierarchy) normalizedTime += seconds * speed / length;
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("URL opened: " + url);

        public static void LoadLevel(string name) => Engine.next = name;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            Console.WriteLine("preference saved: " + key + "=" + value);
        }

        /// <summary>
        /// Values live in memory for this run only, unlike Unity, which keeps them between runs.
        /// </summary>
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
    }

    /// <summary>
    /// The engine's frame loop, for the host program that builds the scenes (build) and feeds the
    /// device's input to each frame.
    /// </summary>
    internal static class Engine
    {
        internal const float step = 0.02f;
        internal static float time;
        internal static string scene, next;
        internal static Action<string> build;
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static void Load(string name)
        {
            GameObject.all.Clear();
            invokes.Clear();
            scene = name;
            next = null;
            Console.WriteLine("level loaded: " + name);
            build(name);
        }

        /// <summary>One frame, with the first touch (which also drives the mouse, unless mouseOnly) and a key.</summary>
        internal static void Frame(Touch? touch = null, KeyCode? key = null, bool mouseOnly = false)
        {
            Input.touches = touch == null || mouseOnly ? new Touch[0] : new[] { touch.Value };
            Input.down = touch?.phase == TouchPhase.Began;
            Input.up = touch?.phase == TouchPhase.Ended;
            Input.mousePosition = touch?.position ?? Input.mousePosition;
            Input.key = key;

            Each("Start");
            Each("FixedUpdate");
            if (Input.down && Camera.main != null)
            {
                GameObject hit = Hits<Component>(Camera.main.ScreenToWorldPoint(Input.mousePosition))
                    .FirstOrDefault(c => c is Collider || c is Collider2D)?.gameObject;
                hit?.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList().ForEach(b => b.Send("OnMouseDown"));
            }
            Each("Update");

            time += step;
            foreach (var invoke in invokes.Where(i => i.due <= time + step / 2).ToList())
            {
                invokes.Remove(invoke);
                invoke.target.Send(invoke.method);
            }
            GameObject.all.SelectMany(g => g.components).ToList().ForEach(c => c.Tick(step));
            if (next != null) Load(next);
        }

        internal static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--) Frame();
        }

        // Start runs once, before the first FixedUpdate and Update, on enabled scripts of active objects.
        static void Each(string method)
        {
            foreach (MonoBehaviour b in GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                if (b.enabled && b.gameObject.activeInHierarchy && b.started == (method != "Start"))
                {
                    b.started = true;
                    b.Send(method);
                }
            }
        }

        internal static IEnumerable<T> Hits<T>(Vector3 p) where T : Component =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c =>
                Math.Abs(p.x - c.transform.position.x) <= c.transform.localScale.x / 2 &&
                Math.Abs(p.y - c.transform.position.y) <= c.transform.localScale.y / 2);
    }
}
