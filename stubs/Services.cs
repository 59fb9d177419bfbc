// Stand-in for Unity's attributes and engine services (Time, Input, Screen, Debug, Application,
// QualitySettings, JsonUtility), written so the game's scripts run on .NET; not a port of Unity.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : PropertyAttribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public static class Time
    {
        static double scaledSeconds, realSeconds;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float time => (float)scaledSeconds;
        public static double timeAsDouble => scaledSeconds;
        public static double unscaledTimeAsDouble => realSeconds;

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            realSeconds += frame;
            scaledSeconds += deltaTime;
        }

        internal static void Reset()
        {
            scaledSeconds = realSeconds = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>One finger, which the host puts down, moves and lifts between frames.</summary>
    public static class Input
    {
        static Touch? finger;

        public static int touchCount => finger.HasValue ? 1 : 0;

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !finger.HasValue) throw new ArgumentException("Index out of bounds.");
            return finger.Value;
        }

        /// <summary>Puts the finger down at a screen point, or moves it there when it is down.</summary>
        public static void SetTouch(Vector2 screenPosition)
        {
            TouchPhase phase = !finger.HasValue || finger.Value.phase == TouchPhase.Began ? TouchPhase.Began : TouchPhase.Moved;
            finger = new Touch { position = screenPosition, phase = phase };
        }

        /// <summary>Lifts the finger; the next frame sees it Ended.</summary>
        public static void EndTouch()
        {
            if (finger.HasValue) finger = new Touch { position = finger.Value.position, phase = TouchPhase.Ended };
        }

        internal static void EndFrame()
        {
            if (!finger.HasValue) return;
            if (finger.Value.phase == TouchPhase.Ended) finger = null;
            else finger = new Touch { position = finger.Value.position, phase = TouchPhase.Stationary };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where these report the actual screen or
        /// window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message?.ToString() ?? "Null");
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        /// <summary>
        /// Only the type name and message are written, whereas Unity's LogException also logs the
        /// stack trace.
        /// </summary>
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message);

        /// <summary>Pauses the editor; there is no editor here.</summary>
        public static void Break() => Console.WriteLine("Debug.Break");
    }

    public static class Application
    {
        /// <summary>PERSISTENT_DATA_PATH points it elsewhere, so tests never touch a player's files.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the company and product names. This stub falls back
                // to a Game folder under local application data instead.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>There is no browser here: the address is logged.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class QualitySettings
    {
        static int level = 5;

        /// <summary>
        /// The six names and the starting level 5 are fixed here, unlike Unity, which reads them
        /// from the project's quality settings.
        /// </summary>
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };

        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);

        /// <summary>
        /// applyExpensiveChanges is ignored in this stub.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, names.Length - 1);
    }

    /// <summary>Public and [SerializeField] fields, as JSON.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties and pays
        /// no heed to [SerializeField], so private fields are skipped. Unity's JsonUtility writes
        /// serialized private fields and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
