// Part of the plain stand-in for the Unity engine: Time, Input, Screen, Application, SystemInfo, Debug, Handheld, PlayerPrefs and the settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // Read from environment variables at Reset and on first use.
    internal static class Settings
    {
        static bool read;
        internal static int ScreenWidth, ScreenHeight;
        internal static string DeviceModel, PrefsFile;
        internal static SystemLanguage Language;

        internal static void EnsureRead() { if (!read) Read(); }

        internal static void Read()
        {
            read = true;
            var size = Env("UNITY_SCREEN_SIZE", "640x1136").ToLowerInvariant().Split('x');
            if (size.Length != 2 || !int.TryParse(size[0], out ScreenWidth) || !int.TryParse(size[1], out ScreenHeight))
            {
                ScreenWidth = 640;
                ScreenHeight = 1136;
            }
            DeviceModel = Env("UNITY_DEVICE_MODEL", "Android Phone");
            if (!Enum.TryParse(Env("UNITY_SYSTEM_LANGUAGE", "English"), true, out Language)) Language = SystemLanguage.English;
            PrefsFile = Path.GetFullPath(Env("UNITY_PREFS_FILE", "playerprefs.json"));
        }

        static string Env(string name, string fallback)
        {
            var v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? fallback : v;
        }
    }

    public static class Time
    {
        static double s_time;
        static float scale = 1f, frameDelta = Engine.FrameTime;
        internal static bool inFixedStep;

        internal static void Reset()
        {
            s_time = 0;
            scale = 1f;
            frameDelta = Engine.FrameTime;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }

        internal static void BeginFrame()
        {
            // Each frame advances by the fixed Engine.FrameTime times timeScale instead of by
            // measured wall-clock time as in Unity; for example, a scale of 0.5 adds half a frame
            // time to both deltaTime and the clock.
            frameDelta = Engine.FrameTime * scale;
            s_time += frameDelta;
        }

        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        /// <summary>
        /// A constant Engine.FrameTime in this stub, whereas Unity gives the real time since the
        /// last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }
        internal static double timeAsDouble { get { return s_time; } }
    }

    public enum KeyCode
    {
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
    }

    public static class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void Reset() { pending.Clear(); down.Clear(); }
        /// <summary>
        /// Keys added to pending during one frame report as down only in the next frame, and only
        /// for that frame; nothing here reads a keyboard, unlike Unity, which polls the device.
        /// </summary>
        internal static void BeginFrame()
        {
            down = pending;
            pending = new HashSet<KeyCode>();
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed by UNITY_SCREEN_SIZE, or 640x1136 when that is unset or not two
        /// integers, and never changes, unlike Unity, which reports the actual display.
        /// </summary>
        public static int width { get { Settings.EnsureRead(); return Settings.ScreenWidth; } }
        public static int height { get { Settings.EnsureRead(); return Settings.ScreenHeight; } }
    }

    public enum SystemLanguage
    {
        English = 10, Japanese = 22
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage { get { Settings.EnsureRead(); return Settings.Language; } }
        internal static void Reset() { targetFrameRate = -1; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { Settings.EnsureRead(); return Settings.DeviceModel; } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only writes a log line in this stub, whereas Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { Debug.Log("Handheld.Vibrate"); }
    }

    public static class Debug
    {
        static string Text(object message) { return message == null ? "Null" : message.ToString(); }

        public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogError(object message) { Console.Error.WriteLine(Text(message)); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    // Held in memory; read from the JSON file named by UNITY_PREFS_FILE, written by Save() and at quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        internal static void Reload() { values = null; }
        internal static IEnumerable<KeyValuePair<string, object>> All() { return new SortedDictionary<string, object>(Values, StringComparer.Ordinal); }

        static void Load()
        {
            Settings.EnsureRead();
            values = new Dictionary<string, object>();
            if (!File.Exists(Settings.PrefsFile)) return;
            try
            {
                using (var doc = JsonDocument.Parse(File.ReadAllText(Settings.PrefsFile)))
                {
                    var root = doc.RootElement;
                    if (root.TryGetProperty("int", out var ints))
                        foreach (var p in ints.EnumerateObject()) values[p.Name] = p.Value.GetInt32();
                    if (root.TryGetProperty("float", out var floats))
                        foreach (var p in floats.EnumerateObject()) values[p.Name] = p.Value.GetSingle();
                    if (root.TryGetProperty("string", out var strings))
                        foreach (var p in strings.EnumerateObject()) values[p.Name] = p.Value.GetString();
                }
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        public static void Save()
        {
            var ints = new SortedDictionary<string, int>(StringComparer.Ordinal);
            var floats = new SortedDictionary<string, float>(StringComparer.Ordinal);
            var strings = new SortedDictionary<string, string>(StringComparer.Ordinal);
            foreach (var p in Values)
            {
                if (p.Value is int i) ints[p.Key] = i;
                else if (p.Value is float f) floats[p.Key] = f;
                else strings[p.Key] = (string)p.Value;
            }
            var json = JsonSerializer.Serialize(new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } },
                                                new JsonSerializerOptions { WriteIndented = true });
            var dir = Path.GetDirectoryName(Settings.PrefsFile);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(Settings.PrefsFile, json);
        }

        static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
    }
}
