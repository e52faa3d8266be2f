// Stand-in for the Unity engine's static services: PlayerPrefs, Debug, SystemInfo, GUIUtility, QualitySettings, Screen, Input, Random.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace UnityEngine
{
    // Kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;
        static string _file;

        static Dictionary<string, object> Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (file != _file)
                {
                    _file = file;
                    _values = (File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(file)) : null) ?? new Dictionary<string, object>();
                }
                return _values;
            }
        }

        // Ints are read back from JSON as long, floats as double.
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is long l ? (int)l : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out var v) && v is double d ? (float)d : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, (long)value);
        public static void SetFloat(string key, float value) => Set(key, (double)value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            var values = Values;
            File.WriteAllText(_file, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }
    }

    // Writes to standard output; warnings and errors carry a prefix.
    public static class Debug
    {
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));

        static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message ?? "Null"));
    }

    public static class SystemInfo
    {
        // Stable per machine and user: a SHA-1 of both names, in hex.
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    public static class GUIUtility
    {
        /// <summary>
        /// A plain in-memory string that starts empty and never touches the system clipboard,
        /// unlike Unity, where this property reads and writes the operating system's copy buffer.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class QualitySettings
    {
        static int _level = 5;

        public static int GetQualityLevel() => _level;
        /// <summary>
        /// Only a stored number, starting at 5 and clamped to 0–5, with applyExpensiveChanges
        /// ignored; in Unity the levels and the default come from the project's quality settings,
        /// and choosing one changes how the game renders.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => _level = Math.Clamp(index, 0, 5);
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    // No display is attached: the screen is a 1920x1080 desktop offering the usual modes; a host may set another.
    public static class Screen
    {
        public static Resolution currentResolution { get; set; } = new Resolution { width = 1920, height = 1080 };
        public static Resolution[] resolutions { get; set; } = new[] { (800, 600), (1024, 768), (1280, 720), (1280, 1024), (1366, 768), (1600, 900), (1920, 1080) }
            .Select(r => new Resolution { width = r.Item1, height = r.Item2 }).ToArray();
    }

    public enum KeyCode
    {
        Return = 13,
        Space = 32,
        A = 97,
        D = 100,
        W = 119,
        KeypadEnter = 271
    }

    // No keyboard or mouse here: nothing is ever pressed.
    public static class Input
    {
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => false;
    }

    public static class Random
    {
        static System.Random _random = new System.Random();

        /// <summary>
        /// Seeds System.Random, so a given seed yields different numbers from those Unity's own
        /// generator gives for the same seed.
        /// </summary>
        public static void InitState(int seed) => _random = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : _random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)_random.NextDouble() * (maxInclusive - minInclusive);
    }
}
