// Stand-in for the Unity engine: the values, components and static services that the game's
// scripts use, holding only the members they call. Nothing is rendered, simulated or read from
// a device: the host (Engine) keeps time and holds keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    // Holds Euler angles only.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0, 1);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        // The upper bound is excluded.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The frame's 0.02 s times timeScale, and the scaled seconds so far.
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum ForceMode { Acceleration, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>
        /// The velocity changes at once, while Unity applies forces at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live in memory for this run only, unlike Unity, which saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        // The player this game is built for.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static event Action quitting;
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
        /// <summary>
        /// Only raises quitting and the process goes on, unlike a Unity player, which exits.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Each call is printed instead of being drawn in the scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) => Console.WriteLine($"DrawSphere {center} {radius} {color}");
        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"DrawWireSphere {center} {radius} {color}");
        public static void DrawLine(Vector3 from, Vector3 to) => Console.WriteLine($"DrawLine {from} {to} {color}");
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is ignored; it matters only to Unity's editor.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
