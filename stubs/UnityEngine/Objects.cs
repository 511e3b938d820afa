// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
// Not Unity: a plain replacement written from the calls in src/, so that the scripts run here.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // A deep copy of the object and its children; references inside the copied hierarchy point at the copies.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = Copy(original, null, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object v && map.TryGetValue(v, out var to))
                            f.SetValue(c, to);
            Engine.Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            var n = new GameObject(g.name) { active = g.active };
            map[g] = n;
            map[g.transform] = n.transform;
            n.transform.parent = parent;
            n.transform.localPosition = g.transform.localPosition;
            n.transform.rotation = g.transform.rotation;
            n.transform.localScale = g.transform.localScale;
            foreach (var c in g.components)
            {
                // Unity copies only a component's serialized fields; this stub clones every field,
                // private and non-serialized ones included, then clears the awake, on and started
                // flags.
                var k = (Component)c.MemberwiseClone();
                if (k is MonoBehaviour m)
                    m.awake = m.on = m.started = false;
                n.components.Add(k);
                map[c] = k;
            }
            foreach (var child in g.transform.children)
                Copy(child.gameObject, n.transform, map);
            return n;
        }

        /// <summary>
        /// Unity accepts a component here and keeps its GameObject; this stub casts to GameObject,
        /// so a component throws. Only the flag on a root counts, since Load checks the root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal bool active = true, kept, destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public void SendMessage(string method, object arg = null)
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, method, arg);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, on, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
    }

    // A child's position follows its parent's; rotation and scale are the object's own.
    public class Transform : Component
    {
        Transform up_;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => up_;
            set
            {
                var p = position;
                up_?.children.Remove(this);
                up_ = value;
                value?.children.Add(this);
                position = p;
            }
        }

        /// <summary>
        /// Unlike Unity, a parent's rotation and scale play no part: the world position is the
        /// plain sum of the local positions up the chain.
        /// </summary>
        public Vector3 position
        {
            get => up_ == null ? localPosition : up_.position + localPosition;
            set => localPosition = up_ == null ? value : value - up_.position;
        }

        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => position = position + translation;

        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }
}
