// Stand-in for the Unity engine's static services (Time, Input, Screen, Application, PlayerPrefs,
// Cursor, AudioListener, SystemInfo, Debug, WWW). The host sets platform, screen, device id and
// input through Engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum CursorLockMode { None, Locked, Confined }
    public enum ThreadPriority { Low, BelowNormal, Normal, High }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Time
    {
        internal static float _time, _deltaTime, _timeScale = 1f;
        public static float time { get { return _time; } }
        public static float deltaTime { get { return _deltaTime; } }
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value < 0 ? 0 : value; } }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
        internal static Touch[] touches = new Touch[0];
        internal static Vector3 _acceleration;

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static Vector3 acceleration { get { return _acceleration; } }
    }

    public static class Screen
    {
        // Portrait, as the level scenes' vertical orientation expects (aspect 0.5625).
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class SystemInfo
    {
        internal static string deviceId = "device-1";
        public static string deviceUniqueIdentifier { get { return deviceId; } }
        public static DeviceType deviceType
        {
            get
            {
                var p = Application.platform;
                return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer ? DeviceType.Handheld : DeviceType.Desktop;
            }
        }
    }

    public static class Application
    {
        internal static RuntimePlatform _platform = RuntimePlatform.LinuxPlayer;
        internal static string _loadedLevelName = "";
        public static RuntimePlatform platform { get { return _platform; } }
        public static string loadedLevelName { get { return _loadedLevelName; } }
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;

        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestScene(name); }
        /// <summary>
        /// Only passes the URL to Engine.Report and opens nothing, unlike Unity, which hands the
        /// URL to the operating system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.Report("opened " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    /// <summary>Kept in memory and in the file the host names (Engine.PrefsPath), written by Save().</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        internal static void Open(string file)
        {
            path = file;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            var saved = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path));
            foreach (var kv in saved)
            {
                values[kv.Key] = kv.Value[0] == "i" ? int.Parse(kv.Value[1])
                    : kv.Value[0] == "f" ? (object)float.Parse(kv.Value[1], System.Globalization.CultureInfo.InvariantCulture)
                    : kv.Value[1];
            }
        }

        public static void Save()
        {
            if (path == null) return;
            var saved = values.ToDictionary(kv => kv.Key, kv => new[] {
                kv.Value is int ? "i" : kv.Value is float ? "f" : "s",
                Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture) });
            File.WriteAllText(path, JsonSerializer.Serialize(saved));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }
}
