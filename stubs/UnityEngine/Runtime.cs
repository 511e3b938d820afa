// Stand-in for Unity's runtime services and built-in components (Time, Input, PlayerPrefs, Debug, Camera,
// Rigidbody2D, colliders, Animator, AudioSource, UI Text). Plain: no rendering, no sound, no gravity or solid collisions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Space, A, D }

    // The host presses, releases and clicks; each is seen only in the frame it happens in.
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool click;

        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static void Click() => click = true;
        public static void Press(KeyCode key) => down.Add(key);
        public static void Release(KeyCode key) => up.Add(key);

        internal static void Clear()
        {
            click = false;
            down.Clear();
            up.Clear();
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Unity returns the first enabled camera tagged MainCamera; this stub takes the first
        /// camera on any active object and checks no tag.
        /// </summary>
        public static Camera main => Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>
        /// Velocity is only stored, with mass taken as 1, and nothing moves the object by it.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        float level = 1;
        public bool isPlaying;

        public float volume { get => level; set => level = Math.Clamp(value, 0f, 1f); }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
