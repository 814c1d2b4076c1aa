// Plain stand-in for the Unity engine: time, input, settings and the frame loop that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime = 1 / 60f;
        /// <summary>
        /// A constant in this stub, while Unity's is a settable property that is 0.02 by default.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here, whereas Unity reports the real window or screen size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the whole run, so values outlive a scene reload.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>
    /// The host's side of the engine, outside Unity's API: the registered scene, prefabs, key
    /// presses, and Run, which plays the game for some seconds at 60 frames a second.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static List<(MonoBehaviour script, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad, activeScene;
        internal static bool building;
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static float fixedTime;

        public static void Scene(string name, Action build) => scenes[name] = build;

        /// <summary>Marks a hierarchy as a prefab: an asset whose scripts don't run and that no Find sees.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.prefab = true;
            return root;
        }

        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Run(float seconds)
        {
            LoadPendingScene();
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        static void Frame()
        {
            Time.time += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            Starts();
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                foreach (var rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Step();
                Triggers();
                Time.deltaTime = 1 / 60f;
                Starts();
            }
            Each("Update");
            foreach (var i in invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.script) Call(i.script, i.method);
            }
            foreach (var c in coroutines.ToList())
                if (!c.script || !c.script.gameObject.activeInHierarchy || !c.routine.MoveNext()) coroutines.Remove(c);
            Each("LateUpdate");
            foreach (var d in destroys.Where(d => d.due <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            LoadPendingScene();
        }

        static void LoadPendingScene()
        {
            if (sceneToLoad == null) return;
            foreach (var g in objects.ToList()) DestroyNow(g);
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            overlaps.Clear();
            activeScene = sceneToLoad;
            sceneToLoad = null;
            building = true;
            scenes[activeScene]();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) Activate(g);
        }

        static void Starts()
        {
            foreach (var s in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
        }

        static void Each(string method)
        {
            foreach (var s in Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled && s.started)) Call(s, method);
        }

        /// <summary>OnTriggerEnter2D, to every script of both objects, when a moving collider starts to overlap another.</summary>
        static void Triggers()
        {
            // Only OnTriggerEnter2D is sent here; Unity also sends OnTriggerStay2D,
            // OnTriggerExit2D and collision messages, and it stops solid colliders passing through
            // each other.
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (Moving(a) || Moving(b)) && !Physics2D.ignored.Contains((a.gameObject.layer, b.gameObject.layer)) && Overlap(a.bounds, b.bounds))
                    {
                        now.Add((a, b));
                        if (!overlaps.Contains((a, b))) entered.Add((a, b));
                    }
                }
            overlaps = now;
            foreach (var (a, b) in entered)
                if (a && b && a.enabled && b.enabled)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
        }

        static bool Moving(Collider2D c) => c.attachedRigidbody is Rigidbody2D rb && rb.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>
        /// Compares axis-aligned bounds, so rotated boxes meet as soon as their bounding boxes do,
        /// whereas Unity tests the true shapes.
        /// </summary>
        static bool Overlap(Bounds a, Bounds b) =>
            Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;

        internal static void Activate(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (var c in g.components.ToList()) Wake(c);
            foreach (Transform child in g.transform) Activate(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour s)) return;
            if (!s.awoken)
            {
                s.awoken = true;
                Call(s, "Awake");
            }
            if (s.enabled) Call(s, "OnEnable");
        }

        /// <summary>
        /// Destroying here calls no OnDisable or OnDestroy on the scripts, unlike Unity.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform) DestroyNow(child.gameObject);
                g.transform.parentTransform?.children.Remove(g.transform);
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else ((Component)obj).gameObject.components.Remove((Component)obj);
            obj.destroyed = true;
        }

        /// <summary>Calls the method on every script of the object, disabled ones too.</summary>
        internal static void Send(GameObject g, string method, params object[] args)
        {
            foreach (var script in g.components.OfType<MonoBehaviour>().ToList()) Call(script, method, args);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, private or inherited; an exception is printed, as Unity logs it, and play goes on.</summary>
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[(type, name)] = m;
            }
            try { m?.Invoke(script, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }
}
