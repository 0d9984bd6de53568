// Stand-in for the Unity engine (not the engine): camera, rendering, sound, GUI, input and the
// application services that src/ calls. Nothing is drawn or played; the state is kept for reading.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public Color backgroundColor { get; set; }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                return Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.camera).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2 * orthographicSize, p.z + v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3(((w.x - p.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - p.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - p.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)), Vector3.forward);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color { get; set; } = Color.white;
        public Material() { }
        /// <summary>
        /// Only name and colour are copied, so texture offsets start empty in the copy. Unity's
        /// copy constructor takes over every property of the source.
        /// </summary>
        public Material(Material source) { name = source.name; color = source.color; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 o; offsets.TryGetValue(propertyName, out o); return o; }
    }

    /// <summary>Draws nothing; a copied renderer gets its own material when it is first read.</summary>
    public class Renderer : Component
    {
        Material shared = new Material();
        internal bool instanced = true;
        public bool enabled { get; set; } = true;

        public Material material
        {
            get
            {
                if (!instanced) { shared = new Material(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing; keeps the clip and volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never returns to false in this stub, unlike Unity, where it turns false once
        /// the clip has finished.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    public class Font : Object { }

    public enum TextAnchor { MiddleLeft, MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public Font font { get; set; }
        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; private set; } = new GUIStyleState();
    }

    /// <summary>Records the text of each label drawn in the frame.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) { Host.labels.Add(text); Host.labelRects.Add(position); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }
    public enum SystemLanguage { English, French, German }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 and is writable here. Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width = 1280, height = 720;
        public static float dpi = 90;
        public static ScreenOrientation orientation { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string deviceUniqueIdentifier { get { return "stand-in-0"; } }
    }

    public static class Application
    {
        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { Host.pendingLevel = name; }

        public static void OpenURL(string url)
        {
            Host.lastURL = url;
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Cushion" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum KeyCode { A, D, Space, Escape, Menu, LeftArrow, RightArrow, UpArrow, DownArrow, LeftShift, RightShift, Mouse0 }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Reads the state that the host set; Down and Up hold only in the frame of the change.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();
        public static Vector3 mousePosition { get; internal set; }
        public static DeviceOrientation deviceOrientation { get; internal set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && before.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
    }
}
