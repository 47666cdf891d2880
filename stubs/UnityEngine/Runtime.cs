// Stand-in for the game engine's services (UnityEngine): vectors, time, keys, scenes, saved settings,
// sound, logging, box physics and particles. Only what the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Globalization;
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float distance = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            return distance <= maxDistanceDelta || distance == 0 ? target : current + d * (maxDistanceDelta / distance);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
    }

    public class Sprite : Object { }

    public static class Time
    {
        /// <summary>
        /// The frame's time times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Loads scene n at the end of the frame: every object goes but those kept by DontDestroyOnLoad.
        /// </summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;

        public static void Quit()
        {
            Engine.quit = true;
            PlayerPrefs.Save();
        }

        /// <summary>
        /// No browser here: prints the address.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }

    /// <summary>
    /// Ints kept in a small file, as on a phone, so that they last between runs. The file's path is the
    /// environment variable GAME_PREFS (default: playerprefs.txt in the working folder).
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string path = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "playerprefs.txt";
        static readonly Dictionary<string, int> ints = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() => File.WriteAllLines(path, ints.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// No speaker here: prints the clip's name when it can be heard.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!AudioListener.pause && AudioListener.volume * volumeScale > 0) Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// A box of the given size round the object's position.
    /// </summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Nothing is drawn: its particles are alive for a set time after it is enabled.
    /// </summary>
    public class ParticleSystem : MonoBehaviour
    {
        public float lifetime = 2;
        double enabledAt;

        void OnEnable() => enabledAt = Engine.now;

        public bool IsAlive(bool withChildren) => Engine.now - enabledAt < lifetime;
    }
}
