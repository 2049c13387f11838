// Stand-in for Unity's small value types and static services: vectors, colours, time, input, random,
// log, application, player prefs and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static bool operator ==(Vector2 a, Vector2 b) { Vector2 d = a - b; return d.x * d.x + d.y * d.y < 9.99999944E-11f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override bool Equals(object other) { return other is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        /// <summary>
        /// In this stub, magnitude is internal, so game code outside this assembly can't read it,
        /// while Unity's Vector3.magnitude is public.
        /// </summary>
        internal float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped in this stub, while Unity's HeaderAttribute keeps it in a
        /// public header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public enum KeyCode { A, D, W, N, O, Escape, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// This fixedDeltaTime has no setter and follows Host.Frame, while Unity's can be set by
        /// scripts and defaults to 0.02 seconds.
        /// </summary>
        public static float fixedDeltaTime { get { return Host.Frame; } }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) { source = new System.Random(seed); }

        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }

        public static float Range(float min, float max) { return min + (max - min) * source.Next(0x1000001) / 0x1000000; }
    }

    public static class Debug
    {
        // The log: standard error, each line stamped with the game time.
        public static void Log(object message)
        {
            Console.Error.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:0.00}] {1}", Time.time, message));
        }

        /// <summary>
        /// Errors go through Log to the same stream and differ only by the "Error: " prefix, while
        /// Unity logs them with their own error type.
        /// </summary>
        public static void LogError(object message) { Log("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>A folder kept between runs; UNITY_PERSISTENT_DATA_PATH points it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BoxingGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (file != loadedFrom)
            {
                loadedFrom = file;
                values = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }

        static void Set(string key, string value)
        {
            Values()[key] = value;
            // Each Set rewrites the whole file at once, while Unity writes prefs to disk on
            // PlayerPrefs.Save or when the application quits.
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key) { return Values().TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static float GetFloat(string key) { return Values().TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 in this stub, while Unity reports the real window or
        /// display size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
