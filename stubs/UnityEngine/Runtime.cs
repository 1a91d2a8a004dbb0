// Stand-in for the Unity engine (UnityEngine): time, logging, saved preferences, input, screen and
// application. Written from the game's calls; not the engine's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
        internal static void BeginFrame(float dt)
        {
            unscaledDeltaTime = dt;
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class Debug
    {
        /// <summary>Every line logged, for the start's report; the start may clear it.</summary>
        public static readonly List<string> lines = new List<string>();
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception e) => Write("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        /// <summary>
        /// These draw calls do nothing here, while Unity draws the lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color c) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color c, float d) { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        /// <summary>
        /// Messages only go to lines, and Unity's console and log file get nothing.
        /// </summary>
        static void Write(string s) => lines.Add(s);
    }

    /// <summary>Saved in a file, so progress outlives the program. The path is a setting: the
    /// environment variable UNITY_PREFS, else playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("UNITY_PREFS") ?? "playerprefs.txt";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, string>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return values;
            }
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();
        public static int GetInt(string key, int def = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : def;
        public static float GetFloat(string key, float def = 0) => Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : def;
        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out string v) ? v : def;
        public static void SetInt(string key, int v) => Values[key] = v.ToString();
        public static void SetFloat(string key, float v) => Values[key] = v.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        public static void SetString(string key, string v) => Values[key] = v;
        /// <summary>Writes the file; the engine also calls it when the application quits.</summary>
        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }
        /// <summary>Forgets what was read, so the file is read again (a new start of the program).</summary>
        public static void Reload() { values = null; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
        public int tapCount;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static readonly List<Touch> touchList = new List<Touch>();
        static Vector3 mouse, lastMouse;
        public static bool multiTouchEnabled = true;

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); touchList.Clear();
            for (int i = 0; i < 3; i++) mouseHeld[i] = mouseDown[i] = mouseUp[i] = false;
            mouse = lastMouse = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear();
            for (int i = 0; i < 3; i++) mouseDown[i] = mouseUp[i] = false;
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; touchList[i] = t; }
            lastMouse = mouse;
        }

        // The device's side: the start and the tests press keys and move the finger for the next frame.
        public static void SetKey(KeyCode k, bool pressed)
        {
            if (pressed && held.Add(k)) down.Add(k);
            if (!pressed && held.Remove(k)) up.Add(k);
            int b = k - KeyCode.Mouse0;
            if (b >= 0 && b < 3 && mouseHeld[b] != pressed) { mouseHeld[b] = pressed; if (pressed) mouseDown[b] = true; else mouseUp[b] = true; }
        }
        /// <summary>Finger (and mouse button 0) down, moved or up at a screen point for the next frame.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            Vector2 delta = touchList.Count > 0 ? position - touchList[0].position : Vector2.zero;
            touchList.Clear();
            touchList.Add(new Touch { position = position, deltaPosition = delta, deltaTime = Engine.FrameTime, phase = phase, tapCount = 1 });
            mouse = new Vector3(position.x, position.y, 0);
            if (phase == TouchPhase.Began) { mouseHeld[0] = true; mouseDown[0] = true; }
            if (phase == TouchPhase.Ended) { mouseHeld[0] = false; mouseUp[0] = true; }
        }

        /// <summary>Another finger (1 and on) down, moved or up for the next frame; the mouse follows the first finger only.</summary>
        public static void SetTouch(int finger, TouchPhase phase, Vector2 position)
        {
            Touch t = new Touch { fingerId = finger, position = position, deltaTime = Engine.FrameTime, phase = phase, tapCount = 1 };
            if (finger < touchList.Count) { t.deltaPosition = position - touchList[finger].position; touchList[finger] = t; }
            else touchList.Add(t);
        }

        public static bool GetKey(KeyCode k) => held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetKeyUp(KeyCode k) => up.Contains(k);
        public static bool GetKey(string k) => GetKey(Parse(k));
        public static bool GetKeyDown(string k) => GetKeyDown(Parse(k));
        public static bool GetKeyUp(string k) => GetKeyUp(Parse(k));
        /// <summary>
        /// Matches KeyCode member names ignoring case, and an unknown name gives KeyCode.None and
        /// so false, while Unity takes its own names such as "left shift" and throws
        /// ArgumentException for unknown ones.
        /// </summary>
        static KeyCode Parse(string k) => Enum.TryParse(k, true, out KeyCode c) ? c : KeyCode.None;
        public static bool GetMouseButton(int b) => mouseHeld[b];
        public static bool GetMouseButtonDown(int b) => mouseDown[b];
        public static bool GetMouseButtonUp(int b) => mouseUp[b];
        public static Vector3 mousePosition => mouse;
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int i) => touchList[i];
        public static Touch[] touches => touchList.ToArray();
        /// <summary>
        /// Every name except the two mouse axes reads 0, including Horizontal and Vertical, which
        /// Unity's default input settings drive from the arrow and WASD keys.
        /// </summary>
        public static float GetAxis(string name)
        {
            if (name == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
            if (name == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
            return 0;
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Each member's number is its place in this list, not Unity's value (Unity gives Space 32
        /// and A 97), so numbers that are cast or saved differ from the engine's.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0, Mouse1, Mouse2, LeftShift, RightShift, LeftControl, RightControl
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 unless code assigns them, while Unity reports the real window size.
        /// </summary>
        public static int width = 1920, height = 1080;
    }

    public static class Application
    {
        /// <summary>A folder on this machine: the environment variable UNITY_DATA, else the working folder.</summary>
        public static string dataPath = Environment.GetEnvironmentVariable("UNITY_DATA") ?? Directory.GetCurrentDirectory();
        internal static bool isQuitting;
        public static int loadedLevel => Engine.loadedLevel;
        /// <summary>
        /// Only logs the address after the prefix "OpenURL: ", while Unity opens it in the system's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => Engine.Quit();
        public static void LoadLevel(int index) => LoadLevel(index.ToString());
        public static void LoadLevel(string name) => Engine.LoadLevel(name, false);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public static class SceneManager
    {
        public static void LoadScene(string name, LoadSceneMode mode) => Engine.LoadLevel(name, mode == LoadSceneMode.Additive);
        /// <summary>Starts at once and completes by the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { progress = 0.9f };
            Action once = null;
            once = () => { Engine.BeforeUpdate -= once; LoadScene(name, mode); op.progress = 1; op.isDone = true; };
            Engine.BeforeUpdate += once;
            return op;
        }
    }
}
