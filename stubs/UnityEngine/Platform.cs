// Stand-in for the Unity engine's platform services: Application, Screen, Input, PlayerPrefs,
// Resources, Debug and the math types. Paths and the device language come from the settings that
// README.md lists (environment variables, each with a default).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Application.targetFrameRate is only a field here, so setting it changes nothing, unlike
    /// Unity, where it sets the frame rate.
    /// </summary>
    public static class Application
    {
        static string DataFolder
        {
            get { return Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "hidden-object-data"); }
        }

        public static int targetFrameRate;

        /// <summary>The player settings' bundle identifier, which the host sets.</summary>
        public static string identifier = "";

        public static string persistentDataPath { get { return Directory.CreateDirectory(Path.Combine(DataFolder, "persistent")).FullName; } }
        public static string temporaryCachePath { get { return Directory.CreateDirectory(Path.Combine(DataFolder, "cache")).FullName; } }
        internal static string prefsFile { get { return Path.Combine(Directory.CreateDirectory(DataFolder).FullName, "prefs.txt"); } }

        /// <summary>The process's language, as a device reports its own.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string code = (Environment.GetEnvironmentVariable("LANGUAGE") ?? Environment.GetEnvironmentVariable("LC_ALL")
                    ?? Environment.GetEnvironmentVariable("LANG") ?? CultureInfo.CurrentUICulture.Name).Split(':')[0];
                try
                {
                    string english = new CultureInfo(code.Split('.')[0].Replace('_', '-')).Parent.EnglishName.Split(' ')[0];
                    if (english == "Serbian" || english == "Croatian") return SystemLanguage.SerboCroatian;
                    return Enum.TryParse(english, out SystemLanguage language) ? language : SystemLanguage.Unknown;
                }
                catch (CultureNotFoundException)
                {
                    return SystemLanguage.Unknown;
                }
            }
        }

        public static bool quitRequested;

        /// <summary>
        /// This only records the URL in Engine.events. Unlike Unity, no browser or store page
        /// opens.
        /// </summary>
        public static void OpenURL(string url) { Engine.events.Add("open url: " + url); }

        /// <summary>
        /// Unlike Unity, the process keeps running. The call only sets quitRequested and records
        /// "quit".
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            Engine.events.Add("quit");
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian,
        Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Hindi, Unknown
    }

    /// <summary>
    /// These are plain fields here, so setting them changes no display or sleep setting, unlike
    /// Unity's properties.
    /// </summary>
    public static class Screen
    {
        public static int sleepTimeout;
        public static bool fullScreen;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool multiTouchEnabled;
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    /// <summary>Kept in prefs.txt in the data folder, one "key, type, value" line each, written by Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(Application.prefsFile))
                {
                    foreach (var parts in File.ReadAllLines(Application.prefsFile).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                    {
                        values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : parts[1] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(Application.prefsFile, Values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + (p.Value is float f ? f.ToString(CultureInfo.InvariantCulture) : p.Value)));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Loads files from the Resources folder shipped beside the program, by path without extension.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Only text assets load here, as the file's whole text. Any other T gives null,
            // whereas Unity loads every asset type from Resources.
            if (file == null || typeof(T) != typeof(TextAsset)) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to Engine.events, not to a console or log file as in Unity.
        /// </summary>
        public static void Log(object message) { Engine.events.Add("log: " + message); }
        public static void LogError(object message) { Engine.events.Add("error: " + message); }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) { random = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// Here max itself is never returned, while Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public struct Rect
    {
        public float width, height;
        public Rect(float width, float height) { this.width = width; this.height = height; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        // As in Unity, vectors closer than 1e-5 are equal.
        public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
    }

    [AttributeUsage(AttributeTargets.All)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.All)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.All)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.All)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
    [AttributeUsage(AttributeTargets.All)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
