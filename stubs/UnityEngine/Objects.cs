// Stand-in for Unity's objects and components (UnityEngine): GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, the asset types and the small services the scripts
// call. Plain own code that does what Unity does for these calls; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload here, so a destroyed object does not compare equal to null, unlike
    /// Unity, where it does.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal void NewId() => id = ++lastId;
        string ownName;
        public virtual string name { get => ownName; set => ownName = value; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, position, rotation);

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.Destroy(obj);
    }

    public class HideInInspector : Attribute { }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, inScene = true, destroyed;
        internal List<Component> components = new List<Component>();

        /// <summary>A new object enters the scene; one built with a RectTransform is a UI element.</summary>
        public GameObject(string name, params Type[] types) : this(name)
        {
            Engine.objects.Add(this);
            AddComponent(Array.IndexOf(types, typeof(RectTransform)) >= 0 ? typeof(RectTransform) : typeof(Transform));
            foreach (Type t in types)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        internal GameObject(string name) { this.name = name; }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            Engine.FillLists(c);
            components.Add(c);
            if (inScene) Engine.Register(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            List<GameObject> wasOn = Engine.ActiveIn(this);
            active = value;
            if (value) Engine.Activate(this);
            else Engine.Deactivate(wasOn);
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Hierarchy())
                    yield return g;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken, started, enableSent;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (owner.inScene && Engine.loaded && owner.activeInHierarchy)
                {
                    if (value) Engine.Enable(this);
                    else Engine.Disable(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public Coroutine StartCoroutine(string methodName, object value) =>
            Engine.StartRoutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 1).Invoke(this, new[] { value }), methodName);

        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);

        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);
    }

    public class Coroutine { }
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum Space { World, Self }

    /// <summary>Position, rotation and scale; a child's position is its parent's plus its localPosition.</summary>
    public class Transform : Component
    {
        internal Transform up;
        internal List<Transform> children = new List<Transform>();
        Vector3 local;
        Quaternion localRot = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => up; set => SetParent(value); }

        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 position
        {
            // Parent rotation and scale are ignored here; Unity's position goes through the
            // parent's full transform, so rotated or scaled parents give different results.
            get => up == null ? local : up.position + local;
            set => local = up == null ? value : value - up.position;
        }

        public Quaternion localRotation { get => localRot; set => localRot = value.Normalized(); }
        public Quaternion rotation
        {
            get => up == null ? localRot : up.rotation * localRot;
            set
            {
                Quaternion p = up == null ? Quaternion.identity : up.rotation;
                localRot = (new Quaternion(-p.x, -p.y, -p.z, p.w) * value.Normalized()).Normalized();
            }
        }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = up == null ? Vector3.one : up.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public void SetParent(Transform newParent) => SetParent(newParent, true);

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            up?.children.Remove(this);
            up = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// Searches direct children by exact name only; Unity's Transform.Find also takes
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string childName) => children.Find(c => c.name == childName);

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRot * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRotation = localRot * Quaternion.AngleAxis(angle, axis);
    }

    /// <summary>A UI element: anchoredPosition is the x, y of localPosition; sizeDelta its width and height.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            // Unlike Unity, anchors and pivot play no part; Holds below likewise treats the
            // element as centred on its position and ignores scale.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal bool Holds(Vector2 point)
        {
            Vector3 c = position;
            return Math.Abs(point.x - c.x) <= sizeDelta.x / 2 && Math.Abs(point.y - c.y) <= sizeDelta.y / 2;
        }
    }

    public class Sprite : Object
    {
        public Vector2 size;
    }

    public class Font : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>Keeps the triggers it was given.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    /// <summary>Prints what it plays: "[audio] source clip". A clip never ends by itself.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        public bool isPlaying { get; private set; }

        void Awake()
        {
            if (playOnAwake && clip != null) Play();
        }

        public void Play()
        {
            isPlaying = true;
            Engine.Print("[audio] " + name + " " + clip?.name);
        }

        public void Pause()
        {
            isPlaying = false;
            Engine.Print("[audio] " + name + " pause");
        }
    }

    /// <summary>The orthographic camera: 100 screen pixels a world unit at size 6.4 on a 720 x 1280 screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 6.4f;
        /// <summary>
        /// Gives the first live Camera component, whatever its tag or enabled state; Unity's
        /// Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Live<Camera>();

        float PixelsPerUnit => Screen.height / (2 * orthographicSize);

        /// <summary>
        /// Both conversions ignore the camera's rotation, which Unity takes into account.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * PixelsPerUnit + Screen.width / 2f, (p.y - c.y) * PixelsPerUnit + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, p.z + c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z));
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Time
    {
        internal static float frameDelta = 1f / 60;
        internal static bool inFixedStep;
        public static float time { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        /// <summary>The fixed step inside FixedUpdate and physics messages, the frame's time elsewhere.</summary>
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>Mouse button 0 and the pointer, set by the player for the next frame; no touches.</summary>
    public static class Input
    {
        static bool down, held, up;
        public static Vector3 mousePosition;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index), "no touches here");
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static void Press(Vector2 at) { mousePosition = at; down = held = true; }
        public static void Move(Vector2 at) { mousePosition = at; }
        public static void Release(Vector2 at) { mousePosition = at; up = true; held = false; }
        internal static void EndFrame() { down = up = false; }
        internal static void Reset() { down = held = up = false; mousePosition = Vector3.zero; }
    }

    /// <summary>Kept in a file, as a phone keeps them: PLAYERPREFS names it, else playerprefs.txt here.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values;

        public static void Use(string path)
        {
            file = path;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                file ??= Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
                values = new Dictionary<string, string>();
                if (System.IO.File.Exists(file))
                    foreach (string line in System.IO.File.ReadAllLines(file))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            if (Values.TryGetValue(key, out string old) && old == value) return;
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            // Each change is written to disk at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            System.IO.File.WriteAllLines(file, lines);
        }

        static string Get(string key, char kind) =>
            Values.TryGetValue(key, out string v) && v.Length > 1 && v[0] == kind ? v.Substring(2) : null;

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s) : defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static float GetFloat(string key, float defaultValue = 0) =>
            Get(key, 'f') is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) =>
            Set(key, "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("[log] " + message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.Print("[url] " + url);
    }

    /// <summary>The platform's sign-in: nobody signs in here.</summary>
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public class LocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Engine.Print("[social] authenticate: not signed in");
                callback?.Invoke(false);
            }
        }
    }
}
