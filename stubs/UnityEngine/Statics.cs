// Stand-in for the Unity engine: the static services the scripts call. Time moves only with the
// frames Host runs; GUI keeps what was last drawn instead of drawing it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// One frame at the game's 40 frames a second.
        /// </summary>
        public static float deltaTime { get { return 1f / 40; } }
        public static float time { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Screen
    {
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum EventType
    {
        Layout,
        Repaint
    }

    /// <summary>
    /// The GUI event that OnGUI is called for; Host sends a Layout and then a Repaint each frame.
    /// </summary>
    public class Event
    {
        public static Event current = new Event();
        public EventType type;
    }

    public static class GUI
    {
        public static Color color = new Color(1, 1, 1, 1);
        public static int depth;
        /// <summary>
        /// The text of the last Label call (stand-in only).
        /// </summary>
        public static string lastLabel;

        public static void Label(Rect position, string text)
        {
            lastLabel = text;
        }

        public static void DrawTexture(Rect position, Texture2D image)
        {
        }
    }
}
