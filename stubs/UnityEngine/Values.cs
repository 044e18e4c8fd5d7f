// Stand-in for the Unity engine: values, time, input, settings and the device, with only the members
// that the game's scripts, the replacements and the example call.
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

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// A zero vector gives NaN parts here, unlike Unity, which returns a zero vector.
        /// </summary>
        public Vector3 normalized => new Vector3(x / magnitude, y / magnitude, z / magnitude);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
    }

    public static class Mathf
    {
        public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    }

    public static class Random
    {
    }

    public static class Time
    {
        public static float time => (float)Engine.now;
        /// <summary>
        /// The step is fixed at 1/30 and not scaled here, unlike Unity, whose deltaTime varies by
        /// frame and is multiplied by timeScale.
        /// </summary>
        public static float deltaTime => 1f / 30;
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        Escape,
        X,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;

        public static void Quit()
        {
            Console.WriteLine("quit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    /// <summary>
    /// Saved values, kept in a plain text file, one "int KEY VALUE" or "string KEY VALUE" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            foreach (var line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                var part = line.Split(' ', 3);
                values[part[1]] = part[0] == "int" ? int.Parse(part[2]) : part[2];
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;

        public static void Save()
        {
            File.WriteAllLines(path, values.Select(v => $"{(v.Value is int ? "int" : "string")} {v.Key} {v.Value}"));
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default,
    }

    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard open;
        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
        {
            return open = new TouchScreenKeyboard { text = text };
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ExecuteInEditModeAttribute : Attribute
    {
    }
}
