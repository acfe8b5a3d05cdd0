/*
 * Stand-in for Unity's engine services (UnityEngine): Time, Input, Screen, PlayerPrefs,
 * Resources, TextAsset, JsonUtility, Debug, Application and SceneManager. Not Unity's code:
 * written from what src/ calls. Time moves only when the host steps a frame, never by the clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static List<Touch> pending = new List<Touch>();
        static Touch[] current = new Touch[0];

        /// <summary>
        /// An unset axis gives 0 here, where Unity throws ArgumentException for an axis that is not
        /// set up. The value is returned unsmoothed.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;
        /// <summary>
        /// Same as GetAxis here. In Unity, GetAxis smooths keyboard and joystick input and
        /// GetAxisRaw does not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];

        internal static void BeginFrame()
        {
            current = pending.ToArray();
            pending.Clear();
        }

        internal static void EndFrame() => current = new Touch[0];

        internal static void Reset()
        {
            axes.Clear();
            pending.Clear();
            current = new Touch[0];
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Open(string path)
        {
            file = path;
            values = path != null && File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                : new Dictionary<string, string>();
        }

        static string Get(string key, string kind) =>
            values.TryGetValue(key, out var v) && v.StartsWith(kind) ? v.Substring(kind.Length) : null;

        /// <summary>
        /// Each set or delete writes the whole file at once. Unity holds changes in memory until
        /// Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i:") is string v ? int.Parse(v) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f:") is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s:") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i:" + value);
        public static void SetFloat(string key, float value) => Set(key, "f:" + value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s:" + value);

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        public static void Save()
        {
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// A registered prefab is returned first. Otherwise only .json and .txt files load, as a
        /// new TextAsset on each call, and any other asset gives null, unlike Unity, which loads
        /// any asset type.
        /// </summary>
        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out var prefab)) return prefab;
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(folder, path + ext);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T)Read(JsonDocument.Parse(json).RootElement, typeof(T));

        public static string ToJson(object obj) => Write(obj).ToJsonString();

        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsArray && Serializable(t.GetElementType())
            || (t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]) : t.IsClass && t.IsDefined(typeof(SerializableAttribute), false));

        /// <summary>
        /// Only public instance fields are used. Private fields marked SerializeField, which
        /// Unity's JsonUtility includes, are skipped here.
        /// </summary>
        static IEnumerable<FieldInfo> Fields(Type t) =>
            t.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => Serializable(f.FieldType));

        static object Read(JsonElement e, Type t)
        {
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (t.IsArray || t.IsGenericType)
            {
                var itemType = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.EnumerateArray().Select(x => Read(x, itemType)).ToArray();
                var array = Array.CreateInstance(itemType, items.Length);
                Array.Copy(items, array, items.Length);
                return t.IsArray ? array : Activator.CreateInstance(t, array);
            }
            var obj = Activator.CreateInstance(t);
            foreach (var f in Fields(t))
                if (e.TryGetProperty(f.Name, out var v) && v.ValueKind != JsonValueKind.Null) f.SetValue(obj, Read(v, f.FieldType));
            return obj;
        }

        static JsonNode Write(object value)
        {
            if (value == null) return null;
            var t = value.GetType();
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt32(value));
            if (t.IsPrimitive || t == typeof(string)) return JsonSerializer.SerializeToNode(value);
            if (value is IEnumerable items) return new JsonArray(items.Cast<object>().Select(Write).ToArray());
            var obj = new JsonObject();
            foreach (var f in Fields(t)) obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.Log.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

        internal static void LogException(Exception e)
        {
            EngineHost.Errors++;
            EngineHost.Log.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The URL is only written to the log. Nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => EngineHost.Log.WriteLine("OpenURL " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => World.pendingScene = sceneName;
    }
}
