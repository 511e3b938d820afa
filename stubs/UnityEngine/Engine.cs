// Stand-in for Unity's player loop, coroutines, 2D trigger contacts and scene loading.
// Not Unity: the host (example/) registers scene builders and calls Engine.Frame() to run one frame of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame;

        // The scene builders, by scene name: the host's part, as Unity would load a scene.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string scene, pending;

        public static void Frame()
        {
            frame++;
            Time.deltaTime = 1f / 60;
            Time.time = frame / 60f;
            foreach (var m in Live())
                if (!m.started && On(m))
                {
                    m.started = true;
                    Call(m, "Start");
                }
            Each("FixedUpdate");
            Triggers();
            Each("Update");
            foreach (var r in routines.ToArray())
                if (!r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until - 1e-4f && !Step(r))
                    routines.Remove(r);
            Each("LateUpdate");
            Input.Clear();
            Load();
        }

        // Forgets every object, coroutine, contact, saved pref and the time: a new start of the player.
        public static void Reset()
        {
            foreach (var g in objects)
                g.destroyed = true;
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            PlayerPrefs.ints.Clear();
            Input.Clear();
            frame = 0;
            scene = pending = null;
        }

        static bool On(MonoBehaviour m) => m.enabled && m.gameObject.activeInHierarchy;

        static IEnumerable<MonoBehaviour> Live() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToArray();

        static void Each(string message)
        {
            foreach (var m in Live())
                if (m.started && On(m))
                    Call(m, message);
        }

        internal static void Call(MonoBehaviour m, string message, object arg = null)
        {
            var type = m.GetType();
            if (!methods.TryGetValue((type, message), out var method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(m, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        // Awake the first time, OnEnable each time a behaviour's object becomes active in the hierarchy.
        internal static void Refresh(GameObject g)
        {
            if (building)
                return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
                if (!g.activeInHierarchy)
                    m.on = false;
                else if (!m.on)
                {
                    m.on = true;
                    if (!m.awake)
                    {
                        m.awake = true;
                        Call(m, "Awake");
                    }
                    Call(m, "OnEnable");
                }
            foreach (var child in g.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }

        /// <summary>
        /// Unlike Unity, which sends OnTriggerEnter2D only when one of the pair is a trigger and
        /// one has a Rigidbody2D, this stub sends it both ways for any enabled, active pair whose
        /// boxes overlap, with capsules counted as boxes.
        /// </summary>
        static void Triggers()
        {
            var all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    var (a, b) = (all[i], all[j]);
                    if (Touching(a) && Touching(b) && Overlap(a, b) && now.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter2D", b);
                        b.gameObject.SendMessage("OnTriggerEnter2D", a);
                    }
                }
            contacts = now;
        }

        static bool Touching(Collider2D c) => c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>
        /// Unlike Unity, rotation and parent scale are ignored: each collider is an axis-aligned
        /// box of its size times its own localScale, and touching edges don't count because the
        /// test is strict.
        /// </summary>
        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 p = a.transform.position, q = b.transform.position, s = a.transform.localScale, t = b.transform.localScale;
            return Math.Abs(p.x - q.x) * 2 < a.size.x * Math.Abs(s.x) + b.size.x * Math.Abs(t.x)
                && Math.Abs(p.y - q.y) * 2 < a.size.y * Math.Abs(s.y) + b.size.y * Math.Abs(t.y);
        }

        // At the end of a frame: the objects not kept are destroyed, then the scene's builder makes its objects.
        static void Load()
        {
            var name = pending;
            pending = null;
            if (name == null)
                return;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (var g in objects.Where(g => !Root(g).kept).ToArray())
            {
                g.destroyed = true;
                objects.Remove(g);
            }
            scene = name;
            int first = objects.Count;
            building = true;
            build();
            building = false;
            foreach (var g in objects.Skip(first).Where(g => g.transform.parent == null).ToArray())
                Refresh(g);
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };

        /// <summary>
        /// Unity finishes the load in the next frame; here the builder runs at the end of the
        /// current Engine.Frame, and an unregistered name only logs.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
