// Stand-in for the Unity player loop: the scene's objects, messages by name in Unity's order,
// frames and fixed steps, coroutines, Invoke, Instantiate and Destroy. Own plain code; the
// player and the tests drive it with Load and Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static bool loaded;
        static readonly List<string> printed = new List<string>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Call> calls = new List<Call>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double clock, fixedClock;

        class Routine { public MonoBehaviour owner; public IEnumerator steps; public string method; public double at; public int frame; }
        class Call { public MonoBehaviour owner; public string method; public double at; }

        /// <summary>What the stand-ins printed since the last call.</summary>
        public static List<string> TakePrinted()
        {
            List<string> lines = new List<string>(printed);
            printed.Clear();
            return lines;
        }

        public static void Print(string line) => printed.Add(line);

        /// <summary>Empties the scene, the clock and the input, for a fresh scene.</summary>
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            routines.Clear();
            calls.Clear();
            doomed.Clear();
            printed.Clear();
            loaded = false;
            clock = fixedClock = 0;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            Physics2D.Reset();
            Input.Reset();
        }

        /// <summary>Takes an object out of the scene: a prefab gets no messages.</summary>
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject g in prefab.Hierarchy())
            {
                g.inScene = false;
                objects.Remove(g);
                foreach (Component c in g.components) components.Remove(c);
            }
        }

        /// <summary>Loads the built scene: Awake then OnEnable on every active object.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Enable(b);
        }

        /// <summary>One frame of 1/60 s: fixed steps due with physics, Update, coroutines, Invoke, destroys.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts exactly 1/60 s times timeScale, unlike Unity, where deltaTime
            // follows real elapsed time.
            Time.frameDelta = 1f / 60 * Time.timeScale;
            clock += Time.frameDelta;
            while (fixedClock + Time.fixedDeltaTime <= clock + 1e-7)
            {
                fixedClock += Time.fixedDeltaTime;
                Time.time = (float)fixedClock;
                Time.inFixedStep = true;
                try
                {
                    RunStarts();
                    Each("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }
            Time.time = (float)clock;
            RunStarts();
            // Only Update is sent here; unlike Unity, no LateUpdate is ever sent.
            Each("Update");
            RunRoutines();
            RunCalls();
            RunDestroys();
            Input.EndFrame();
        }

        public static GameObject Find(string name) =>
            objects.Find(g => g.name == name && !g.destroyed && g.activeInHierarchy) ?? objects.Find(g => g.name == name && !g.destroyed);

        public static IEnumerable<T> All<T>()
        {
            foreach (Component c in components.ToArray())
                if (c is T t) yield return t;
        }

        internal static T Live<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t && !c.owner.destroyed) return t;
            return null;
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (loaded && c is Behaviour b && c.owner.activeInHierarchy) Enable(b);
        }

        /// <summary>Public list and array fields start empty, as Unity's serializer leaves them.</summary>
        internal static void FillLists(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        internal static List<GameObject> ActiveIn(GameObject root)
        {
            List<GameObject> on = new List<GameObject>();
            foreach (GameObject g in root.Hierarchy())
                if (g.activeInHierarchy) on.Add(g);
            return on;
        }

        internal static void Activate(GameObject root)
        {
            if (!loaded || !root.inScene) return;
            foreach (GameObject g in root.Hierarchy())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray())
                        if (c is Behaviour b) Enable(b);
        }

        internal static void Deactivate(List<GameObject> wasOn)
        {
            if (!loaded) return;
            foreach (GameObject g in wasOn)
                if (g.inScene && !g.activeInHierarchy) Stop(g);
        }

        /// <summary>Ends the object's coroutines and sends OnDisable, as leaving the scene's play does.</summary>
        static void Stop(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m) routines.RemoveAll(r => r.owner == m);
                if (c is Behaviour b) Disable(b);
            }
        }

        internal static void Enable(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.enableSent && b.owner.activeInHierarchy && !b.owner.destroyed)
            {
                b.enableSent = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            Send(b, "OnDisable");
        }

        static void RunStarts()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.awoken && !b.started && b.enabled && !c.owner.destroyed && c.owner.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Each(string message)
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && b.started && b.enabled && !c.owner.destroyed && c.owner.activeInHierarchy)
                    Send(b, message);
        }

        /// <summary>Sends a message by name to every script on the object, as Unity's physics does.</summary>
        internal static void SendAll(GameObject g, string message, object argument)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour && !g.destroyed) Send(c, message, argument);
        }

        internal static MethodInfo Method(Type type, string name, int arguments)
        {
            if (methods.TryGetValue((type, name, arguments), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == arguments) { found = m; break; }
            methods[(type, name, arguments)] = found;
            return found;
        }

        static void Send(Component c, string message, params object[] arguments)
        {
            MethodInfo m = Method(c.GetType(), message, arguments.Length);
            if (m == null) return;
            // An exception from a script escapes Frame and cuts the rest of the frame short,
            // unlike Unity, which logs it and carries on with the other scripts.
            try { m.Invoke(c, arguments); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps, string method = null)
        {
            Routine r = new Routine { owner = owner, steps = steps, method = method };
            if (steps.MoveNext())
            {
                Schedule(r);
                routines.Add(r);
            }
            return new Coroutine();
        }

        /// <summary>Ends the owner's coroutines that were started by this method's name.</summary>
        internal static void StopRoutines(MonoBehaviour owner, string method) =>
            routines.RemoveAll(r => r.owner == owner && r.method == method);

        static void Schedule(Routine r)
        {
            // Any yielded value other than WaitForSeconds resumes on the next frame; Unity instead
            // waits for a yielded coroutine or IEnumerator to finish.
            if (r.steps.Current is WaitForSeconds w)
            {
                r.at = Time.time + w.seconds;
                r.frame = 0;
            }
            else r.frame = Time.frameCount + 1;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                bool due = r.frame > 0 ? Time.frameCount >= r.frame : Time.time >= r.at - 1e-5;
                if (!due) continue;
                if (r.steps.MoveNext()) Schedule(r);
                else routines.Remove(r);
            }
        }

        internal static void Later(MonoBehaviour owner, string method, float delay) =>
            calls.Add(new Call { owner = owner, method = method, at = Time.time + delay });

        static void RunCalls()
        {
            foreach (Call call in calls.ToArray())
            {
                if (Time.time < call.at - 1e-5) continue;
                calls.Remove(call);
                if (!call.owner.owner.destroyed) Send(call.owner, call.method);
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) doomed.Add(obj);
        }

        static void RunDestroys()
        {
            foreach (Object obj in doomed.ToArray())
            {
                // Destroying a component here removes its whole GameObject, unlike Unity, which
                // removes only that component.
                GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
                if (g == null || g.destroyed) continue;
                List<GameObject> all = new List<GameObject>(g.Hierarchy());
                // Scripts get OnDisable but never OnDestroy, which Unity sends to each script of a
                // destroyed object.
                foreach (GameObject h in all) Stop(h);
                foreach (GameObject h in all)
                {
                    h.destroyed = true;
                    objects.Remove(h);
                    foreach (Component c in h.components) components.Remove(c);
                }
                g.transform.up?.children.Remove(g.transform);
            }
            doomed.Clear();
        }

        static readonly MethodInfo copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Clones the original's whole hierarchy with its components' field values; references into
        /// the hierarchy point at the clone's counterparts.
        /// </summary>
        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, map);
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            Transform t = clone.transform;
            t.up = null;
            t.SetParent(parent, false);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            foreach (GameObject g in clone.Hierarchy())
            {
                g.inScene = true;
                objects.Add(g);
                foreach (Component c in g.components) components.Add(c);
            }
            Activate(clone);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            // The clone keeps the source's name, whereas Unity appends "(Clone)" to an
            // instantiated object's name.
            GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = g;
            foreach (Component c in source.components)
            {
                Component d = (Component)copy.Invoke(c, null);
                d.NewId();
                d.owner = g;
                if (d is Behaviour b) b.awoken = b.started = b.enableSent = false;
                if (d is Transform t) t.children = new List<Transform>();
                g.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform copied = CopyTree(child.gameObject, map).transform;
                copied.up = g.transform;
                g.transform.children.Add(copied);
            }
            return g;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object counterpart)) f.SetValue(c, counterpart);
                    else if (value is IList list && f.Name != "children")
                    {
                        IList own = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), value);
                        for (int i = 0; i < own.Count; i++)
                            if (own[i] is Object item && map.TryGetValue(item, out Object mapped)) own[i] = mapped;
                        f.SetValue(c, own);
                    }
                }
        }
    }
}
