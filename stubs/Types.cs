// Stand-in for the engine's value types, built-in components and services, written from how src/
// calls them and kept plain: no renderer, no sound, and physics only as far as the scripts need.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) / distance * maxDistanceDelta;
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Quaternion
    {
        internal Vector3 euler;
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    /// <summary>
    /// Range checks its bounds: a min above max throws here, where Unity returns a value without
    /// throwing.
    /// </summary>
    public static class Random
    {
        static System.Random generator = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => generator.Next(min, max);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        internal static float unscaledTime;
    }

    /// <summary>
    /// Only three keys exist, so any other key name fails to parse, unlike Unity's full key set.
    /// </summary>
    public enum KeyCode { Escape, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>What the player holds or does during one frame; the host hands it to Host.Frame.</summary>
    public class FrameInput
    {
        public List<KeyCode> keysDown = new List<KeyCode>();
        public List<string> buttons = new List<string>(), buttonsDown = new List<string>(), buttonsUp = new List<string>();
        public Dictionary<string, float> axes = new Dictionary<string, float>();
        public Vector3 mousePosition;
        public Touch[] touches = new Touch[0];
    }

    public static class Input
    {
        internal static FrameInput now = new FrameInput();
        public static bool GetKeyDown(KeyCode key) => now.keysDown.Contains(key);
        public static bool GetButton(string name) => now.buttons.Contains(name);
        public static bool GetButtonDown(string name) => now.buttonsDown.Contains(name);
        public static bool GetButtonUp(string name) => now.buttonsUp.Contains(name);
        /// <summary>
        /// Axes and buttons that were never set read as 0 or false here; Unity throws for an axis
        /// or button name not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => now.axes.TryGetValue(name, out float value) ? value : 0f;
        public static Vector3 mousePosition => now.mousePosition;
        public static int touchCount => now.touches.Length;
        public static Touch GetTouch(int index) => now.touches[index];
        public static Touch[] touches => now.touches;
    }

    public enum ForceMode { Force, Impulse }

    /// <summary>A body of mass 1 with no gravity: it moves by its velocity each frame unless kinematic.
    /// A force is summed until the next physics step, which adds it for Time.fixedDeltaTime.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        internal Vector3 force;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse)
                velocity += force;
            else
                this.force += force;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
    }

    /// <summary>Moves over a flat ground at y = 0, which it never goes below.</summary>
    public class CharacterController : Component
    {
        public float radius = 0.5f, height = 2f;
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;
            isGrounded = next.y <= 0;
            if (isGrounded)
                next.y = 0;
            transform.position = next;
        }
    }

    /// <summary>Contacts are not detected: the host delivers them with SendMessage.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> integers = new Dictionary<string, int>();
        /// <summary>
        /// Any parameter name is stored and read back; Unity's Animator keeps only parameters
        /// defined in its controller and warns on others.
        /// </summary>
        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
    }

    /// <summary>Holds no sound data: a played sound stops by itself after half a second of real time.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f;
        float endsAt, left;
        bool paused;

        public bool isPlaying => !paused && Time.unscaledTime < endsAt;

        public void Play()
        {
            paused = false;
            endsAt = Time.unscaledTime + 0.5f;
        }

        public void Pause()
        {
            if (!isPlaying)
                return;
            paused = true;
            left = endsAt - Time.unscaledTime;
        }

        public void UnPause()
        {
            if (!paused)
                return;
            paused = false;
            endsAt = Time.unscaledTime + left;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera rendering now: null outside rendering, unless the host sets it.</summary>
        public static Camera current { get; set; }

        /// <summary>The camera of the first active object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void Log(object message, Object context) => Log(message);
    }

    public static class Application
    {
        /// <summary>Sends OnApplicationQuit to every script and ends the run.</summary>
        public static void Quit() => Host.Quit();

        /// <summary>The scene is built again at the start of the next frame.</summary>
        public static void LoadLevel(int index) => Host.reload = true;

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Keeps its values in a file, so they survive a restart of the program.</summary>
    public static class PlayerPrefs
    {
        internal static string path = ".playerprefs";
        static Dictionary<string, int> values;

        internal static void Open(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored. Unity adds the required component when the script is
        /// added, while this stub adds nothing.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        /// <summary>
        /// Any value is kept; Unity's Slider clamps its value between its minimum and maxValue.
        /// </summary>
        public float value;
        public float maxValue = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
