// Stand-in for the Unity engine (not Unity's code): the scene, the frame loop, messages, Invoke,
// coroutines, Instantiate's copy and Destroy. Engine is the host's handle: it loads a scene built in
// code and runs frames; the rest of UnityEngine is what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static int frameCount;
        static bool loaded;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Replaces the scene: build() creates its objects, then each gets Awake.</summary>
        public static void LoadScene(Action build)
        {
            objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear();
            Physics2D.touching.Clear();
            loaded = false;
            frameCount = 0;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.down = Input.up = false;
            build();
            loaded = true;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null) Wake(go);
        }

        /// <summary>Keeps a built object (and its children) out of the scene, as a prefab to copy.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (Transform t in Hierarchy(root.transform)) t.gameObject.inScene = false;
            return root;
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / Time.fixedDeltaTime); i < n; i++) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate and a physics step, Update, Invokes, coroutines, destroys.</summary>
        public static void Frame()
        {
            frameCount++;
            // Every frame advances by exactly fixedDeltaTime scaled by timeScale and runs
            // FixedUpdate and the physics step once. In Unity, frame time follows the real clock,
            // and FixedUpdate runs zero or more times per frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            objects.RemoveAll(o => o.destroyed);
            var behaviours = objects.Where(o => o.inScene).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in behaviours)
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Send(b, "FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            foreach (MonoBehaviour b in behaviours) if (Runs(b) && b.started) Send(b, "Update");
            foreach (Pending p in invokes.Where(p => p.at <= Time.time).OrderBy(p => p.at).ToList())
            {
                if (invokes.Remove(p) && p.owner) Send(p.owner, p.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.frame < frameCount && c.at <= Time.time) Step(c);
            }
            Object due;
            while (!ReferenceEquals(due = pendingDestroys.FirstOrDefault(o => o.destroyAt <= Time.time), null))
            {
                pendingDestroys.RemoveAll(o => ReferenceEquals(o, due));
                DestroyNow(due);
            }
            Input.down = Input.up = false;
        }

        static bool Runs(MonoBehaviour b) => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static IEnumerable<Transform> Hierarchy(Transform t) => new[] { t }.Concat(t.children.ToList().SelectMany(Hierarchy));

        /// <summary>Awake for the behaviours of an active scene object and its active children.</summary>
        internal static void Wake(GameObject go)
        {
            if (!loaded || !go.inScene || !go.activeInHierarchy) return;
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>())
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
        }

        /// <summary>Calls a message by name, if the behaviour has it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string method, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                methods[(type, method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void SendAll(GameObject go, string method, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b && b.awoken) Send(b, method, arg);
        }

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return; }
            if (!more) return;
            // Only WaitForSeconds delays the coroutine here. Any other yielded value, including a
            // nested coroutine, resumes it on the next frame, while Unity waits for a nested
            // coroutine to finish.
            c.at = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
            c.frame = frameCount;
            coroutines.Add(c);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var all = Hierarchy(go.transform).ToList();
                go.transform.parent?.children.Remove(go.transform);
                foreach (Transform t in all)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                }
                foreach (Transform t in all)
                    foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>())
                        if (b.awoken) Send(b, "OnDestroy");
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
            }
        }

        /// <summary>
        /// Instantiate's copy: the whole hierarchy, with public and [SerializeField] fields (engine
        /// components: all their state) copied and references into the hierarchy pointed at the copy.
        /// </summary>
        internal static T Copy<T>(T original, Action<Transform> place) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = Clone(src.transform, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            root.transform.localScale = src.transform.lossyScale;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            place?.Invoke(root.transform);
            Wake(root);
            return (T)map[original];
        }

        static GameObject Clone(Transform t, Dictionary<Object, Object> map)
        {
            var go = new GameObject(t.name) { tag = t.gameObject.tag, active = t.gameObject.active };
            map[t.gameObject] = go;
            map[t] = go.transform;
            go.transform.localPosition = t.localPosition;
            go.transform.localRotation = t.localRotation;
            go.transform.localScale = t.localScale;
            foreach (Component c in t.gameObject.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in t.children) Clone(child, map).transform.Attach(go.transform);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
        }

        /// <summary>
        /// A value that is not an Object, an array or a generic list is copied by reference. So a
        /// field holding a [Serializable] class instance is shared between the original and the
        /// copy, whereas Unity's Instantiate gives the copy its own instance.
        /// </summary>
        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return !ReferenceEquals(o, null) && map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>Mouse state the host sets; button 0 only.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;
        public static void Press(Vector3 position) { mousePosition = position; down = true; }
        public static void Release() => up = true;
        /// <summary>
        /// Only button 0 is reported here, while Unity reports buttons 0 to 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Integer settings kept in a file beside the program.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in a PlayerPrefs.txt file in the program's folder, one key=value line
        /// each, unlike Unity's per-platform store.
        /// </summary>
        static readonly string path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(path)
            ? System.IO.File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => System.IO.File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        public static void DeleteAll() { Values.Clear(); Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are built in code and loaded through Engine.LoadScene.</summary>
    public static class SceneManager { }
}
