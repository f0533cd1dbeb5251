// Stand-in for the game engine's services: scenes, saved preferences, input, time, the log and the
// screen. The host (Engine) sets input, time and the screen size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads the scene at the end of the frame; a name not in the build loads nothing.</summary>
        public static void LoadLevel(string name)
        {
            var op = Engine.RequestLoad(name);
            op.allowSceneActivation = true;
            op.progress = 0.9f;
        }

        public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Only logs the address here, where Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing here, where Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 800;
    }

    /// <summary>
    /// Lacks the Stationary and Canceled phases that Unity's TouchPhase has.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool buttonDown, buttonUp, buttonHeld;

        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported here, where Unity also reports the right (1) and middle
        /// (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
        /// <summary>
        /// An axis name that is not set gives 0 here, where Unity throws an ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void Clear(bool axesToo)
        {
            touches = new Touch[0];
            buttonDown = buttonUp = buttonHeld = false;
            if (axesToo)
                axes.Clear();
        }
    }

    /// <summary>Saved preferences, kept in a plain text file (one key a line) at the path in
    /// PLAYERPREFS_FILE, or beside the program, and written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string loadedFrom;

        internal static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != ""
            ? p : System.IO.Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedFrom == Path)
                    return values;
                loadedFrom = Path;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedFrom))
                {
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length == 3)
                            values[Unescape(parts[1])] = parts[0] == "int" ? int.Parse(parts[2]) : (object)Unescape(parts[2]);
                    }
                }
                return values;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)",
            m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);

        static void Save() => File.WriteAllLines(Path, Values.Select(kv => kv.Value is int i
            ? "int\t" + Escape(kv.Key) + "\t" + i
            : "string\t" + Escape(kv.Key) + "\t" + Escape((string)kv.Value)));

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
    }
}
