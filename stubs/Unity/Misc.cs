// Stand-in for Unity's small UnityEngine types (Time, PlayerPrefs, Debug, Application, Input, Screen,
// Random, the value structs, Sprite/Texture, yield instructions, WWW, IMGUI) and SceneManagement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.dt;
        public static float time => Engine.time;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new();
        // The file that keeps them between starts, as Unity keeps them on the machine; null keeps them in memory only.
        internal static string file;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
        }

        static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Both do nothing in this stub, while Unity opens the URL in the browser or evaluates the
        /// script in the hosting web page.
        /// </summary>
        public static void OpenURL(string url) { }
        public static void ExternalEval(string script) { }
    }

    public enum KeyCode { Tab = 9, Return = 13, V = 118, KeypadEnter = 271 }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => UnityPlayer.Player.KeysHeld.Contains(key);
    }

    public static class Screen
    {
        internal static int width = 1280, height = 720;
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
    }

    public static class Random
    {
        public static int Range(int min, int max) => max > min ? System.Random.Shared.Next(min, max) : min;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y;
        internal float z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        internal static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        internal float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Rect
    {
        internal float x, y, height;
        public float width;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        internal float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        internal byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Texture : Object
    {
        internal Texture() { }
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture { internal Texture2D() { } }

    public class Sprite : Object
    {
        internal Texture2D texture;
        internal Sprite() { }
        /// <summary>
        /// The rect and pivot are ignored in this stub, unlike Unity, which cuts the sprite from
        /// that part of the texture and places it around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        internal readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal readonly Stack<IEnumerator> stack = new();
        internal bool stopped, eof;
        internal int frame;
        internal float until;
        internal Coroutine() { }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        internal virtual bool keepWaiting => false;
        object IEnumerator.Current => null;
        bool IEnumerator.MoveNext() => keepWaiting;
        void IEnumerator.Reset() { }
    }

    // Loads nothing: it is done at once and gives a blank texture.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        internal readonly string url;
        public WWW(string url) => this.url = url;
        public Texture2D texture => new Texture2D { width = 1, height = 1 };
        void IDisposable.Dispose() { }
    }

    public enum EventType { KeyDown = 4, Layout = 8 }

    public class Event
    {
        internal bool used;
        public static Event current { get; set; } = new Event();
        public EventType type { get; set; } = EventType.Layout;
        public KeyCode keyCode { get; set; }
        public bool control { get; set; }
        public bool command { get; set; }
        public void Use() => used = true;
    }

    public enum FocusType { Keyboard = 1 }

    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUILayout
    {
        /// <summary>
        /// The text comes back unchanged in this stub, unlike Unity, which returns it as the user
        /// edited it.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) => text;
    }

    public static class GUIUtility
    {
        static readonly Dictionary<(Type, int), object> states = new();
        public static int keyboardControl { get; set; }
        /// <summary>
        /// Every call gives 1 in this stub, so all controls share one ID and one state object,
        /// unlike Unity, which gives each control its own ID.
        /// </summary>
        public static int GetControlID(int hint, FocusType focus) => 1;
        public static object GetStateObject(Type t, int controlID)
            => states.TryGetValue((t, controlID), out var o) ? o : states[(t, controlID)] = Activator.CreateInstance(t);
    }

    public class TextEditor
    {
        public string text { get; set; } = "";
        /// <summary>
        /// Copy and Paste never touch the system clipboard in this stub, unlike Unity's TextEditor,
        /// and Paste always reports that nothing was pasted.
        /// </summary>
        public void Copy() { }
        public bool Paste() => false;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string active = "";
        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
