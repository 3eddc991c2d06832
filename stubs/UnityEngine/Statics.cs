// Stand-in for the Unity engine: time, input fed by the host, logging, files and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        B, L, Q, R, T, UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public enum TouchPhase
    {
        Began, Moved, Ended, Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    // Holds what the host feeds for one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static List<Touch> touches = new List<Touch>();
        private static bool mouseDown;

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static void FeedKey(KeyCode key)
        {
            keys.Add(key);
        }

        // A touch that begins is also mouse button 0 going down there, as on a phone.
        public static void FeedTouch(TouchPhase phase, float x, float y)
        {
            touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
            if (phase == TouchPhase.Began)
            {
                mouseDown = true;
                mousePosition = new Vector3(x, y, 0);
            }
        }

        internal static void Clear()
        {
            keys.Clear();
            touches.Clear();
            mouseDown = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        private static string dataPath;

        // A folder under the user's config directory, made on first use; tests point it elsewhere.
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", AppDomain.CurrentDomain.FriendlyName);
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    // Public fields, as Unity's serializer.
    public static class JsonUtility
    {
        private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    // Only the editor draws gizmos.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}
