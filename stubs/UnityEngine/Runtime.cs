// Stand-in for the 3D engine (UnityEngine): time, input, platform, saved settings, resources and the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }

        internal static void reset() { now = 0; deltaTime = 0; timeScale = 1; frameCount = 0; }
        internal static void advance(float step)
        {
            deltaTime = step * timeScale;
            now += deltaTime;
            frameCount++;
        }
    }

    public static class Random
    {
        /// <summary>
        /// Every run starts from seed 0 here, so results repeat from run to run, unlike Unity,
        /// which seeds itself differently at startup.
        /// </summary>
        static System.Random rng = new System.Random(0);
        static int seedValue;
        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; rng = new System.Random(value); }
        }

        // The upper bound is left out; reversed bounds give a value between them.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            return min < max ? min + rng.Next(max - min) : max + 1 + rng.Next(min - max);
        }
        /// <summary>
        /// Unity's float Range includes max; here NextDouble stays below 1, so max comes out only
        /// when the cast to float rounds up.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }

    public class AsyncOperation : YieldInstruction { }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
        public static string loadedLevelName { get; internal set; }
        public static bool isPlaying { get { return true; } }
        public static bool quitCalled;
        public static string lastURL;

        internal static void reset()
        {
            platform = RuntimePlatform.WindowsPlayer;
            loadedLevelName = "";
            quitCalled = false;
            lastURL = null;
        }

        public static void LoadLevel(string name) { Engine.requestLoad(name); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Engine.requestLoad(name);
            return new AsyncOperation();
        }
        /// <summary>
        /// Only a flag is set and a line logged, and the program keeps running, unlike Unity, which
        /// closes the player.
        /// </summary>
        public static void Quit() { quitCalled = true; Debug.Log("[Engine] quit"); }
        /// <summary>
        /// The URL is only stored and logged and nothing opens, unlike Unity, which hands it to the
        /// system browser.
        /// </summary>
        public static void OpenURL(string url) { lastURL = url; Debug.Log("[Engine] open url: " + url); }
        /// <summary>
        /// No file is written here, unlike Unity, which saves a screenshot under that name.
        /// </summary>
        public static void CaptureScreenshot(string filename) { }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for this process and are never written to disk, unlike Unity,
        /// which keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string root;

        // The project's Resources/ folder, found above the running program.
        static string folder()
        {
            if (root != null) return root;
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Resources")))
                        return root = Path.Combine(d.FullName, "Resources");
            return root = "";
        }

        public static Object Load(string path)
        {
            Object o;
            if (loaded.TryGetValue(path, out o)) return o;
            string dir = Path.Combine(folder(), Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            // Only the file's existence and extension count here: the texture is empty, the clip
            // blank, and any other kind of asset gives null, unlike Unity, which loads the asset's
            // contents and also loads prefabs and other types.
            if (ext == ".png" || ext == ".jpg") o = new Texture2D(0, 0);
            else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") o = new AudioClip();
            else return null;
            o.name = Path.GetFileName(path);
            return loaded[path] = o;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { write("Error: " + (message == null ? "Null" : message.ToString())); }
        static void write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }

    public enum KeyCode { None, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool held, wasHeld;
        static readonly HashSet<string> keys = new HashSet<string>(), lastKeys = new HashSet<string>();
        static Touch[] touches = new Touch[0];

        internal static void reset()
        {
            mouse = Vector3.zero;
            held = wasHeld = false;
            keys.Clear();
            lastKeys.Clear();
            touches = new Touch[0];
        }

        // Host calls: what the player does before the next frame.
        public static void SetMouse(Vector3 position, bool buttonHeld) { mouse = position; held = buttonHeld; }
        public static void SetKey(string name, bool keyHeld) { if (keyHeld) keys.Add(name); else keys.Remove(name); }
        public static void SetKey(KeyCode key, bool keyHeld) { SetKey(name(key), keyHeld); }
        public static void SetTouches(params Touch[] t) { touches = t; }

        // After a frame a touch that began stands still, and an ended one is gone.
        internal static void endFrame()
        {
            wasHeld = held;
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
            touches = touches.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                .Select(t => new Touch(t.position, TouchPhase.Stationary)).ToArray();
        }

        static string name(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                default: return key.ToString().ToLowerInvariant();
            }
        }

        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only the left button (0) is tracked; buttons 1 and 2 always read false here, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

        /// <summary>
        /// An unknown key name just reads false here, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKey(string key) { return keys.Contains(key); }
        public static bool GetKeyDown(string key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(string key) { return !keys.Contains(key) && lastKeys.Contains(key); }
        public static bool GetKey(KeyCode key) { return GetKey(name(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(name(key)); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(name(key)); }

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class iPhoneInput
    {
        public static int touchCount { get { return Input.touchCount; } }
    }
}
