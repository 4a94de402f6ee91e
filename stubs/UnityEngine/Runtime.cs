// Stand-in for UnityEngine's runtime services: Time, Screen, Input (set by the host), Application, Debug,
// PlayerPrefs (a file under persistentDataPath), Resources, SceneManager, Analytics and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.frameTime * timeScale;
        public static float unscaledDeltaTime => Engine.frameTime;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1280 by 720, and the platform below at LinuxPlayer, whatever the
        /// host runs on; Unity reports the real display and platform.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static Vector3 lastPosition;
        internal static bool escape;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition => lastPosition;
        /// <summary>
        /// Every mouse button reads the first touch, whatever button number is passed; Unity tracks
        /// each button on its own.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => touchCount > 0 && touches[0].phase == TouchPhase.Began;
        public static bool GetMouseButton(int button) => touchCount > 0 && touches[0].phase != TouchPhase.Ended;
        public static bool GetMouseButtonUp(int button) => touchCount > 0 && touches[0].phase == TouchPhase.Ended;
        public static bool GetKeyDown(KeyCode key) => escape;
    }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer, LinuxPlayer }

    public static class Application
    {
        // The setting CC2_DATA picks the folder that keeps PlayerPrefs and temp.xml.
        public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("CC2_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "constructioncity2");
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Quit");
            Engine.quitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string file => Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        private static Dictionary<string, string> data => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        internal static void reset() => values = null;
        private static string get(string key) => data.TryGetValue(key, out string v) ? v : null;

        private static void set(string key, string value)
        {
            data[key] = value;
            // Each Set writes the whole file at once; Unity keeps changes in memory until Save or
            // the application quits.
            Save();
        }

        /// <summary>
        /// Values are stored as text without their type, so GetInt on a key saved by SetFloat or
        /// SetString parses that text and throws FormatException when it isn't an integer; Unity
        /// keeps the type and returns defaultValue instead.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) => get(key) is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => get(key) ?? defaultValue;
        public static void SetInt(string key, int value) => set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => set(key, value);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(file, data.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    // A file under Resources/ (copied to the output), typed by its extension, or a prefab that the host registered.
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            string name = Path.GetFileName(path);
            asset = Path.GetExtension(file) switch
            {
                ".png" => new Sprite(name),
                ".ogg" => new AudioClip(name),
                ".asset" => new TMPro.TextMeshProFont(name),
                _ => new TextAsset { name = name, text = File.ReadAllText(file) }
            };
            return loaded[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class HideInInspector : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public class Space : Attribute
    {
        public Space(float height) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loaded at the end of the frame, as in Unity.
        public static void LoadScene(int index) => Engine.pendingScene = index;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Custom events only print; nothing is sent to Unity Analytics.
        /// </summary>
        public static void CustomEvent(string eventName) => Debug.Log("Analytics " + eventName);
    }
}

// Namespaces that the game imports and doesn't use.
namespace UnityEngine.Events { public delegate void UnityAction(); }
namespace UnityEngine.SocialPlatforms { public interface ILocalUser { } }
namespace UnityEngine.U2D { public class SpriteAtlas { } }
