// Stand-in for the Unity engine (no Unity here): time, logging, application, settings, input, screen and value types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        /// <summary>
        /// This is fixed at FrameStep times timeScale, while Unity measures the real time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => Host.FrameStep * timeScale;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            Console.WriteLine(prefix + message);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
    }

    public static class Application
    {
        /// <summary>
        /// This is always false, while Unity gives true when running inside the Editor.
        /// </summary>
        public static bool isEditor => false;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool QuitRequested { get; internal set; }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// This only sets QuitRequested; the Unity player would close the application.
        /// </summary>
        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// These are fixed strings chosen by Application.platform, not the device's real operating
        /// system as Unity reports it.
        /// </summary>
        public static string operatingSystem => Application.platform == RuntimePlatform.IPhonePlayer ? "iOS 14.4" : Application.platform == RuntimePlatform.Android ? "Android OS 10 / API-29" : Environment.OSVersion.ToString();
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and vanish on DeleteAll or process exit; Unity keeps them on
        /// disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Save does nothing here, since nothing is persisted.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// Width and height start at 0 and change only through SetResolution, while Unity reports
        /// the real screen or window size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            sleepTimeout = SleepTimeout.SystemSetting;
            SetResolution(0, 0, false);
        }

        static Screen()
        {
            Reset();
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        internal static bool pending, escape;

        public static bool GetKeyDown(KeyCode key) => escape && key == KeyCode.Escape;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Backed by AndroidDevice.Clipboard, not by the operating system's clipboard as in Unity.
        /// </summary>
        public static string systemCopyBuffer { get { return AndroidDevice.Clipboard ?? ""; } set { AndroidDevice.Clipboard = value; } }
    }

    public class TextEditor
    {
        bool selected;

        public string text { get; set; } = "";

        public void OnFocus()
        {
            selected = true;
        }

        public void Copy()
        {
            if (selected)
            {
                GUIUtility.systemCopyBuffer = text;
            }
        }

        public bool Paste()
        {
            var s = GUIUtility.systemCopyBuffer;
            if (s.Length == 0)
            {
                return false;
            }
            text = selected ? s : s + text;
            return true;
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }
}
