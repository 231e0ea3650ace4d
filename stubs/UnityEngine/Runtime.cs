// Stand-in for the Unity engine (UnityEngine): time, input, screen, debug log, PlayerPrefs kept in a
// file, Application with additive scene loading, Resources read from the Resources/ folder, assets
// (TextAsset, Sprite, Texture2D, AudioClip) as blank placeholders, and the components the scripts
// only hold (Animation, Camera, BoxCollider2D, GUIText). GUI draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public enum RuntimePlatform { LinuxPlayer = 13, Android = 11 }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class QualitySettings { public static int vSyncCount { get; set; } = 1; }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Advances only when the host steps a frame; in Unity it follows real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += step;
        }

        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1f; realtimeSinceStartup = 0; }
    }

    /// <summary>Input as the host sets it for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseUp = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }

        /// <summary>Host side: the key counts as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Host side: the mouse button counts as released during the next frame.</summary>
        public static void ReleaseMouseButton(int button, Vector3 position) { mouseUp.Add(button); mousePosition = position; }

        internal static void EndFrame() { keysDown.Clear(); mouseUp.Clear(); }
        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub; in Unity it is true only in the Editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        /// <summary>Host side: where the log goes (the console unless set).</summary>
        public static TextWriter Output = Console.Out;
        public static void Log(object message) { Output.WriteLine(message); }
        public static void LogWarning(object message) { Output.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Output.WriteLine("Error: " + message); }
        /// <summary>
        /// The context object is dropped here; Unity uses it to link the message to that object in
        /// the Editor.
        /// </summary>
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
    }

    /// <summary>Key-value store kept in PlayerPrefs.txt in the data folder (Application.persistentDataPath).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[0]), raw = Unescape(p[2]);
                        values[key] = p[1] == "i" ? int.Parse(raw) : p[1] == "f" ? float.Parse(raw, System.Globalization.CultureInfo.InvariantCulture) : (object)raw;
                    }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
        static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv =>
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string raw = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                return Escape(kv.Key) + "\t" + type + "\t" + Escape(raw);
            }));
        }

        /// <summary>
        /// Every set rewrites the whole file at once here; Unity keeps changes in memory until
        /// PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        /// <summary>Host side: forgets the values in memory, so the next read comes from the file.</summary>
        public static void Reload() { values = null; }
    }

    public class AsyncOperation : YieldInstruction, IEngineWaitable
    {
        readonly Action onComplete;
        public bool isDone { get; private set; }
        /// <summary>
        /// Only 0 or 1 here; Unity also reports values in between while the operation runs.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }

        internal AsyncOperation(Action onComplete) { this.onComplete = onComplete; }

        internal void Complete()
        {
            if (isDone) return;
            onComplete?.Invoke();
            isDone = true;
        }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>
        /// Always Android in this stub, whatever machine runs it; Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Host-visible records of what the game asked the player for.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> CapturedScreenshots = new List<string>();
        public static bool QuitRequested { get; private set; }

        /// <summary>The data folder: set by the host, else the GAME_DATA_PATH environment variable, else ./data.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "data");
                return dataPath;
            }
        }

        internal static void Reset(string path)
        {
            dataPath = path;
            OpenedUrls.Clear();
            CapturedScreenshots.Clear();
            QuitRequested = false;
        }

        /// <summary>Loads a scene on top of the others: the host's loader builds its root object (else an
        /// empty root named after the scene). Done on the next frame.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation(() =>
            {
                GameObject root = EngineHost.sceneLoaders.TryGetValue(sceneName, out Func<GameObject> loader) ? loader() : new GameObject(sceneName);
                root.name = sceneName;
            });
            EngineHost.pendingLoads.Add(op);
            return op;
        }

        /// <summary>
        /// Only recorded and logged here; Unity opens the URL in the device's browser or matching
        /// app.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// Only sets a flag; Unity shuts the player down.
        /// </summary>
        public static void Quit() { QuitRequested = true; Debug.Log("Application.Quit"); }
        /// <summary>
        /// Records the name without writing a file; Unity saves a PNG of the screen under that
        /// name.
        /// </summary>
        public static void CaptureScreenshot(string filename) { CapturedScreenshots.Add(filename); Debug.Log("CaptureScreenshot: " + filename); }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".txt", ".csv", ".xml", ".json", ".bytes" };
        static readonly string[] imageExtensions = { ".png", ".jpg" };

        /// <summary>The Resources folder: next to the build output.</summary>
        public static string RootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(RootPath, Path.GetDirectoryName(path) ?? string.Empty);
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == name)
                {
                    Object asset = FromFile(file, type);
                    if (asset != null) return asset;
                }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object[] LoadAll(string path) { return LoadAll(path, null); }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).OfType<T>().ToArray(); }

        static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f).Select(f => FromFile(f, type)).Where(o => o != null).ToArray();
        }

        static Object FromFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            if (textExtensions.Contains(ext) && (type == null || type == typeof(TextAsset) || type == typeof(Object)))
                return new TextAsset(File.ReadAllText(file)) { name = name };
            if (imageExtensions.Contains(ext))
            {
                // A Sprite or Texture2D made from an image is a blank 1×1 here; Unity loads the
                // image's real size and pixels.
                if (type == typeof(Sprite)) return Sprite.Placeholder(name);
                if (type == null || type == typeof(Texture2D) || type == typeof(Object)) return new Texture2D(1, 1) { name = name };
            }
            // Any other file, such as audio, gives null here, so no AudioClip ever loads; Unity
            // loads those asset types too.
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Completes at once and frees nothing; Unity finishes the unloading asynchronously.
            AsyncOperation op = new AsyncOperation(null);
            op.Complete();
            return op;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object { }

    /// <summary>A blank texture: its pixels are kept so that it can be written as a PNG.</summary>
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        readonly byte[] rgba;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = Math.Max(1, width);
            this.height = Math.Max(1, height);
            rgba = new byte[this.width * this.height * 4];
        }

        /// <summary>Reads the screen into the texture; nothing is rendered here, so it reads a white screen.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < rgba.Length; i++) rgba[i] = 255;
        }

        /// <summary>
        /// Does nothing here; Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using MemoryStream raw = new MemoryStream();
            for (int y = 0; y < height; y++)
            {
                raw.WriteByte(0);
                raw.Write(rgba, y * width * 4, width * 4);
            }
            using MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);

            using MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, width);
            WriteBigEndian(header, 4, height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteBigEndian(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteBigEndian(len, 0, data.Length);
            s.Write(len);
            byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(body);
            byte[] crc = new byte[4];
            WriteBigEndian(crc, 0, (int)Crc32(body));
            s.Write(crc);
        }

        static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        internal static Sprite Placeholder(string name)
        {
            return new Sprite { name = name, texture = new Texture2D(1, 1) { name = name } };
        }
    }

    /// <summary>Records the clips it is asked to play; there are no clips and no animation events.</summary>
    public class Animation : Behaviour
    {
        public readonly List<string> PlayedClips = new List<string>();
        /// <summary>
        /// Returns true for any name here; Unity returns false when there is no clip of that name
        /// to play.
        /// </summary>
        public bool Play(string animation) { PlayedClips.Add(animation); return true; }
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen and world share one space here: nothing is rendered.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class BoxCollider2D : Behaviour { }

    public class GUIText : Behaviour
    {
        [SerializeField] string mText = string.Empty;
        public string text { get { return mText; } set { mText = value; } }
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        /// <summary>
        /// Always false and draws nothing, so no click is ever seen; Unity returns true in the
        /// frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }
    }

    /// <summary>A Java object: the stand-in class whose full name is the Java class name, found in the
    /// loaded assemblies; Call hands on to its method of that name. An unknown class throws.</summary>
    public class AndroidJavaObject
    {
        readonly object target;

        public AndroidJavaObject(string className, params object[] args)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null) throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
            target = Activator.CreateInstance(type, args);
        }

        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
        public void Call(string methodName, params object[] args) { Invoke(methodName, args); }

        object Invoke(string methodName, object[] args)
        {
            return target.GetType().InvokeMember(methodName, System.Reflection.BindingFlags.InvokeMethod | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, target, args);
        }
    }
}
