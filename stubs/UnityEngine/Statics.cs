// Stands in for the Unity engine: the static services (Debug, Time, Application, Screen, Input,
// PlayerPrefs, GUI, RectTransformUtility) and the Android bridge, which does nothing off Android.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    public static class Time
    {
        static Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void Advance()
        {
            double now = clock.Elapsed.TotalSeconds;
            // Both deltas use a step capped at 0.1 s, so a 0.5 s stall at timeScale 2 gives
            // unscaledDeltaTime 0.1 and deltaTime 0.2, whereas Unity clamps only the scaled delta,
            // using Time.maximumDeltaTime.
            unscaledDeltaTime = (float)Math.Min(now - lastFrame, 0.1);
            lastFrame = now;
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            frameCount++;
        }
        internal static void Restart()
        {
            clock = Stopwatch.StartNew();
            lastFrame = 0;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        static string root;
        /// <summary>
        /// These are fixed values in this stub, whereas Unity reports the platform actually running
        /// and the version set in the player settings.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsEditor;
        public static string version => "1.0.0";
        public static int targetFrameRate { get; set; } = -1;

        // The project root is the first folder up from the current directory (else the program's) holding Assets.
        public static string dataPath => Path.Combine(ProjectRoot, "Assets");
        internal static string ProjectRoot => root ??= FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
        static string FindRoot(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
            return null;
        }

        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void Quit() { Host.QuitRequested = true; }
        /// <summary>
        /// Only prints the link, whereas Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        internal static void Clear() { targetFrameRate = -1; Host.QuitRequested = false; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed portrait size with a safe area covering the whole screen, whereas Unity
        /// reports the real display and, on notched devices, a smaller safe area.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        internal static void Press(KeyCode key) => pending.Add(key);
        internal static void BeginFrame() { down.UnionWith(pending); pending.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { pending.Clear(); down.Clear(); }
    }

    // Kept in memory and written to persistentDataPath/PlayerPrefs.json on every change and on Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, object> Prefs => prefs ??= Load();

        static Dictionary<string, object> Load()
        {
            var d = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return d;
            var raw = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
            foreach (var kv in raw)
                d[kv.Key] = kv.Value[0] == "int" ? int.Parse(kv.Value[1], CultureInfo.InvariantCulture)
                    : kv.Value[0] == "float" ? float.Parse(kv.Value[1], CultureInfo.InvariantCulture)
                    : (object)kv.Value[1];
            return d;
        }
        public static void Save()
        {
            var raw = new Dictionary<string, string[]>();
            foreach (var kv in Prefs)
                raw[kv.Key] = new[] { kv.Value is int ? "int" : kv.Value is float ? "float" : "string", Convert.ToString(kv.Value, CultureInfo.InvariantCulture) };
            File.WriteAllText(FilePath, JsonSerializer.Serialize(raw));
        }
        internal static void Reload() { prefs = null; }

        static void Set(string key, object value) { Prefs[key] = value; Save(); }
        static T Get<T>(string key, T defaultValue) => Prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => Get(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key) => Get(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key) => Get(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing, whereas Unity draws the text with the given style during OnGUI.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public static class RectTransformUtility
    {
        // Plain math: the screen point less the rect's position, no camera projection.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default;
        public void Call(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
