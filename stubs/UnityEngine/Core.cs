// Stand-in of the Unity engine: math types, time, input, prefs, JSON and the device's services.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color yellow => new Color(1, 0.92f, 0.016f);
        public static Color cyan => new Color(0, 1, 1);
        public static Color magenta => new Color(1, 0, 1);
    }

    public static class Mathf
    {
        public static float Sin(float f) => MathF.Sin(f);
        public static float Clamp01(float f) => Math.Clamp(f, 0, 1);
        public static float Repeat(float t, float length) => Math.Clamp(t - MathF.Floor(t / length) * length, 0, length);

        public static float LerpAngle(float a, float b, float t)
        {
            float delta = Repeat(b - a, 360);
            if (delta > 180)
                delta -= 360;
            return a + delta * Clamp01(t);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// Only button 0 is ever reported in this stub, and only through Engine.clicked, whereas
        /// Unity reports each mouse button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.clicked != null;
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        /// <summary>
        /// These are plain fields starting at 1280 by 720 in this stub, whereas Unity gives the
        /// real screen's size through read-only properties.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        public static string dataPath => Path.Combine(Engine.Folder, "Data");
        public static string streamingAssetsPath => Path.Combine(dataPath, "StreamingAssets");
        /// <summary>
        /// This stub only logs the address, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL: " + url);
        public static void Quit() => Engine.Quit();
    }

    public static class SystemInfo
    {
        public static string deviceModel => RuntimeInformation.OSArchitecture + " " + Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        /// <summary>
        /// This stub returns the machine name, the same one that ends deviceModel, whereas Unity
        /// gives an identifier unique to the device.
        /// </summary>
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The editor's drawing of the node graph: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public enum FullScreenMovieControlMode { CancelOnInput }

    /// <summary>The device's video player: the movie, found in the streaming assets, is only named.</summary>
    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) =>
            Debug.Log("Playing movie " + Path.Combine(Application.streamingAssetsPath, path));
    }

    /// <summary>The player's prefs, kept in a file in the engine's folder across runs.</summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        static string Path => System.IO.Path.Combine(Engine.Folder, "PlayerPrefs.json");
        static Dictionary<string, string> Values => values ??= File.Exists(Path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path))
            : new Dictionary<string, string>();

        static string Get(string key, char type) =>
            Values.TryGetValue(key, out var v) && v[0] == type ? v.Substring(1) : null;

        public static void SetString(string key, string value) => Values[key] = "s" + value;
        public static void SetInt(string key, int value) => Values[key] = "i" + value;
        public static void SetFloat(string key, float value) => Values[key] = "f" + value.ToString(CultureInfo.InvariantCulture);
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key, 'i'), out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) =>
            float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save()
        {
            Directory.CreateDirectory(Engine.Folder);
            File.WriteAllText(Path, JsonSerializer.Serialize(Values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>A new T with the serializer's defaults, its fields filled from the JSON object's members of the same names.</summary>
        public static T FromJson<T>(string json)
        {
            JsonDocument doc;
            // Malformed JSON gives default here (null for a class), whereas Unity's JsonUtility
            // throws an ArgumentException.
            try { doc = JsonDocument.Parse(json); }
            catch (JsonException) { return default; }
            object result = Activator.CreateInstance(typeof(T));
            Engine.Deserialize(result, 0);
            foreach (var f in Engine.Serialized(typeof(T)))
                if (doc.RootElement.TryGetProperty(f.Name, out var member) && member.ValueKind != JsonValueKind.Null)
                    f.SetValue(result, member.Deserialize(f.FieldType));
            return (T)result;
        }
    }
}
