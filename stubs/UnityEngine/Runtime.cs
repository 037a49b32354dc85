// Stand-in for the Unity engine (not Unity): Debug, Resources, PlayerPrefs, Application, JsonUtility,
// scene loading and the plain asset and component types the game names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Every line logged, in order, for the host to print.</summary>
        public static readonly List<string> logs = new List<string>();

        static void Add(string line) { lock (logs) logs.Add(line); }

        public static void Log(object message) { Add("" + message); }
        public static void LogWarning(object message) { Add("Warning: " + message); }
        public static void LogError(object message) { Add("Error: " + message); }
        public static void LogException(Exception e) { Add("Exception: " + e); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(text); } }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    // Prefabs are not written: a path gives a text asset when data/ ships a file of that name (.json
    // or .txt), the prefab built from its layout when data/prefabs/ ships one (see Layout), else a
    // blank GameObject named after its last part.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>The folder of the game's data files (data/ beside the program by default).</summary>
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "data");

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object o) && o != null) return o;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            foreach (string ext in new[] { ".json", ".txt" })
            {
                string file = Path.Combine(dataPath, path + ext);
                if (File.Exists(file)) return cache[path] = new TextAsset(File.ReadAllText(file)) { name = name };
            }
            var go = new GameObject(name) { isAsset = true };
            string layout = Path.Combine(dataPath, "prefabs", path + ".json");
            if (File.Exists(layout)) Layout.Build(go, File.ReadAllText(layout));
            return cache[path] = go;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string def) { return values.TryGetValue(key, out object v) && v is string s ? s : def; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { return values.TryGetValue(key, out object v) && v is int i ? i : def; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float def) { return values.TryGetValue(key, out object v) && v is float f ? f : def; }
    }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version = "1.0.0";
        public static string identifier = "com.game.client";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return Path.GetTempPath(); } }
        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool quitRequested;
        public static void Quit() { quitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; } = new Texture2D(0, 0);
    }

    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters) { }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; }
        public Vector3 center { get; set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
        public int cullingMask { get; set; } = -1;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public float scaleFactor { get; set; } = 1f;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    // There is no screen: a full-screen movie only logs that it would play.
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
        {
            Debug.Log("PlayFullScreenMovie " + path + " " + mode);
            return true;
        }
    }

    // There is no screen: immediate-mode buttons are never pressed.
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }

    // The clipboard is this process's own: it keeps what was copied.
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the stage at the end of the current frame, with the builder the host gave.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestStage(sceneName); }
    }
}

namespace UnityEngine.UI
{
    // Unity's uGUI is not used by the game beyond its namespace.
    public class Graphic : MonoBehaviour { }
}
