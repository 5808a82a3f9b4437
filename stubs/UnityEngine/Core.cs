// Stand-in for the Unity engine's core services (UnityEngine: Time, Debug, Application, attributes, yield
// instructions, AsyncOperation, PlayerPrefs, Screen, SystemInfo, Input, Network, QualitySettings, Random, LayerMask),
// not the engine: plain values the host can set, PlayerPrefs kept in a file, Application.Quit ending the loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)s_vClock.Elapsed.TotalSeconds; } }
        /// <summary>
        /// This reads the same live stopwatch as realtimeSinceStartup, so it changes within a
        /// frame; Unity's unscaledTime is fixed at the start of the frame.
        /// </summary>
        public static float unscaledTime { get { return realtimeSinceStartup; } }
        static readonly System.Diagnostics.Stopwatch s_vClock = System.Diagnostics.Stopwatch.StartNew();
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        /// <summary>Write every log line to the console too (the host may turn it off).</summary>
        public static bool EchoToConsole = true;
        /// <summary>
        /// Always true here; in Unity it is true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) { Emit(LogType.Log, message, null); }
        public static void Log(object message, Object context) { Emit(LogType.Log, message, null); }
        public static void LogWarning(object message) { Emit(LogType.Warning, message, null); }
        public static void LogWarning(object message, Object context) { Emit(LogType.Warning, message, null); }
        public static void LogError(object message) { Emit(LogType.Error, message, null); }
        public static void LogError(object message, Object context) { Emit(LogType.Error, message, null); }
        public static void LogException(Exception exception) { Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        /// <summary>
        /// Break and the Draw calls do nothing; Unity pauses the editor or draws lines in the scene
        /// view.
        /// </summary>
        public static void Break() { }
        public static void DrawLine(Vector3 a, Vector3 b) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
        public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
        public static void DrawRay(Vector3 a, Vector3 d) { }
        public static void DrawRay(Vector3 a, Vector3 d, Color c) { }

        static void Emit(LogType type, object message, string sStack)
        {
            string sMsg = message == null ? "Null" : message.ToString();
            // Plain logs reach the log callback with an empty stack trace, and other types get
            // Environment.StackTrace, whose first frames are these Debug methods.
            if (sStack == null) sStack = type == LogType.Log ? "" : Environment.StackTrace;
            if (EchoToConsole)
            {
                TextWriter w = type == LogType.Log ? Console.Out : Console.Error;
                w.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + sMsg);
            }
            Application.LogCallback cb = Application.s_vLogCallback;
            if (cb != null)
            {
                try { cb(sMsg, sStack, type); } catch (Exception ex) { Console.Error.WriteLine("log callback threw: " + ex.Message); }
            }
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback s_vLogCallback;
        internal static string s_sLoadedLevelName = "";
        internal static int s_iLoadedLevel;

        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-persistent");
        public static string streamingAssetsPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-streaming");
        public static string dataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-data");
        public static string temporaryCachePath { get; set; } = Path.GetTempPath();
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        /// <summary>
        /// Stays false even when platform is set to Android or IPhonePlayer, where Unity reports
        /// true.
        /// </summary>
        public static bool isMobilePlatform { get { return false; } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "4.6.5f1"; } }
        public static string loadedLevelName { get { return s_sLoadedLevelName; } }
        public static int loadedLevel { get { return s_iLoadedLevel; } }
        public static bool isLoadingLevel { get { return PlayerLoop.s_vLevelLoad != null; } }
        /// <summary>URLs passed to OpenURL (for the host or tests to read).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static void Quit() { PlayerLoop.QuitRequested = true; }
        public static void RegisterLogCallback(LogCallback handler) { s_vLogCallback = handler; }
        public static void RegisterLogCallbackThreaded(LogCallback handler) { s_vLogCallback = handler; }
        /// <summary>
        /// No browser opens; the URL is only recorded and logged.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL " + url); }
        public static void CaptureScreenshot(string filename) { CaptureScreenshot(filename, 1); }
        public static void CaptureScreenshot(string filename, int superSize)
        {
            string sPath = Path.IsPathRooted(filename) ? filename : Path.Combine(persistentDataPath, filename);
            try
            {
                string sDir = Path.GetDirectoryName(sPath);
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                // Unity saves the rendered frame; here the file holds what Png.Encode makes from
                // the screen size and a null third argument.
                File.WriteAllBytes(sPath, Png.Encode(Math.Max(1, Screen.width), Math.Max(1, Screen.height), null));
            }
            catch (Exception ex) { Debug.LogWarning("CaptureScreenshot: " + ex.Message); }
        }
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation { m_sLevel = levelName };
            // Only one pending load is kept, so a second call made before the first completes
            // replaces it.
            PlayerLoop.s_vLevelLoad = op;
            return op;
        }
        /// <summary>
        /// The index becomes a level name, e.g. 2 gives "Level2", instead of indexing a build
        /// settings list as in Unity.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index) { return LoadLevelAsync("Level" + index); }
        public static void LoadLevel(string levelName) { PlayerLoop.LoadLevelNow(levelName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_vOwner;
        internal System.Collections.IEnumerator m_vRoutine;
        internal string m_sInvoke;
        internal object m_vWait;
        internal float m_fWaitUntil;
        internal bool m_bEndOfFrame;
        internal int m_iStepFrame;
        internal bool m_bDone;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_sLevel;
        internal int m_iFrames;
        internal float m_fProgress;
        internal bool m_bDone;
        public bool isDone { get { return m_bDone; } }
        public float progress { get { return m_fProgress; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    // ---------------------------------------------------------------- attributes
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public string componentMenu;
        public AddComponentMenu(string menuName) { componentMenu = menuName; }
        public AddComponentMenu(string menuName, int order) { componentMenu = menuName; }
    }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public string menuItem;
        public ContextMenu(string name) { menuItem = name; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int a, int b) { } }

    // ---------------------------------------------------------------- PlayerPrefs
    /// <summary>Keys kept in a text file (PlayerPrefs.FilePath, set by the host; default under persistentDataPath).</summary>
    public sealed class PlayerPrefs
    {
        static string s_sPath;
        static Dictionary<string, string> s_vValues;

        public static string FilePath
        {
            get { return s_sPath ?? Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
            // Setting a new path drops the loaded values, unsaved changes included; the next
            // access reads the new file.
            set { s_sPath = value; s_vValues = null; }
        }
        static Dictionary<string, string> Values
        {
            get
            {
                if (s_vValues != null) return s_vValues;
                s_vValues = new Dictionary<string, string>();
                try
                {
                    if (File.Exists(FilePath))
                        foreach (string sLine in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int i = sLine.IndexOf('=');
                            if (i > 0) s_vValues[Unescape(sLine.Substring(0, i))] = Unescape(sLine.Substring(i + 1));
                        }
                }
                catch (Exception ex) { Console.Error.WriteLine("PlayerPrefs: " + ex.Message); }
                return s_vValues;
            }
        }
        /// <summary>
        /// Backslash, newline and '=' are escaped so that each pair fits on one line split at its
        /// first '='. For example, key "a=b" with value "x" is saved as a\eb=x.
        /// </summary>
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    b.Append(c == 'n' ? '\n' : c == 'e' ? '=' : c);
                }
                else b.Append(s[i]);
            }
            return b.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            string s; int v;
            // All values are stored as text, so GetInt also reads a number saved with SetString,
            // while a saved "2.5" fails to parse and gives the default; Unity keeps ints, floats
            // and strings apart.
            return Values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            string s; float v;
            return Values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string s; return Values.TryGetValue(key, out s) ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            try
            {
                string sDir = Path.GetDirectoryName(FilePath);
                if (!string.IsNullOrEmpty(sDir)) Directory.CreateDirectory(sDir);
                List<string> v = new List<string>();
                foreach (KeyValuePair<string, string> kv in Values) v.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
                File.WriteAllLines(FilePath, v.ToArray(), Encoding.UTF8);
            }
            catch (Exception ex) { Debug.LogWarning("PlayerPrefs.Save: " + ex.Message); }
        }
    }

    // ---------------------------------------------------------------- Screen, SystemInfo, Input, Network
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public sealed class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static float dpi { get; set; } = 160f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        /// <summary>
        /// The fullscreen argument is ignored.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }
    public sealed class SystemInfo
    {
        public static string deviceModel { get; set; } = "Headless";
        public static string deviceName { get; set; } = "headless";
        public static string deviceUniqueIdentifier { get; set; } = "00000000000000000000000000000001";
        public static string operatingSystem { get; set; } = Environment.OSVersion.ToString();
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 256; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string graphicsDeviceName { get { return "None"; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return false; } }
    }

    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }
    public sealed class Input
    {
        /// <summary>Keys the host holds down (e.g. KeyCode.Escape for a back press).</summary>
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
        public static bool GetKey(KeyCode key) { return HeldKeys.Contains(key); }
        /// <summary>
        /// True on every frame the key stays in HeldKeys, not only on the first frame as in Unity;
        /// GetKeyUp is always false.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return HeldKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool anyKey { get { return HeldKeys.Count > 0; } }
        public static bool anyKeyDown { get { return HeldKeys.Count > 0; } }
    }

    public struct NetworkPlayer
    {
        public string ipAddress { get { return Network.LocalAddress; } }
        public int port { get { return 0; } }
        public override string ToString() { return "0"; }
    }
    public sealed class Network
    {
        public static string LocalAddress = "127.0.0.1";
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public sealed class QualitySettings
    {
        static int s_iLevel = 2;
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        public static int GetQualityLevel() { return s_iLevel; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_iLevel = Mathf.Clamp(index, 0, 5); }
        public static void IncreaseLevel() { IncreaseLevel(false); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(s_iLevel + 1); }
        public static void DecreaseLevel() { DecreaseLevel(false); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { SetQualityLevel(s_iLevel - 1); }
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }
        public static float shadowDistance { get; set; }
        public static int pixelLightCount { get; set; }
    }

    public sealed class Random
    {
        /// <summary>
        /// Seeded with 0, so each run gives the same numbers; seed reads back as 0 whatever was
        /// set.
        /// </summary>
        static System.Random s_vRandom = new System.Random(0);
        public static int seed { get { return 0; } set { s_vRandom = new System.Random(value); } }
        public static float value { get { return (float)s_vRandom.NextDouble(); } }
        /// <summary>[min, max) for ints, as Unity.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_vRandom.Next(min, max); }
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, whereas Unity's float Range
        /// can return it.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)s_vRandom.NextDouble() * (max - min); }
        public static Vector3 insideUnitSphere { get { return new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)).normalized * value; } }
        public static Vector2 insideUnitCircle { get { return new Vector2(Range(-1f, 1f), Range(-1f, 1f)).normalized * value; } }
    }

    public struct LayerMask
    {
        int m_iMask;
        static readonly List<string> s_vNames = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value { get { return m_iMask; } set { m_iMask = value; } }
        public static implicit operator int(LayerMask m) { return m.m_iMask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { m_iMask = i }; }
        /// <summary>Layer index by name; unknown names get the next free index (a headless project has no layer table).</summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for an unknown name; here the name is appended instead, so the
            // first new name gets 6 and the next gets 7. Once 32 names exist, -1 comes back, and
            // GetMask skips it.
            int i = s_vNames.IndexOf(layerName);
            if (i < 0 && s_vNames.Count < 32) { s_vNames.Add(layerName); i = s_vNames.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < s_vNames.Count ? s_vNames[layer] : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string s in layerNames) { int i = NameToLayer(s); if (i >= 0) m |= 1 << i; }
            return m;
        }
    }
}
