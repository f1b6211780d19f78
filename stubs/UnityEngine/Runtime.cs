// A stand-in for the Unity engine runtime, made for this project: time, input, logging, the
// application and JSON, as the scripts in src/ use them.
using System;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Follows the host's frames of 0.02 s.
    /// </summary>
    public static class Time
    {
        public static float time => (float)Host.now;

        public static float deltaTime => Host.FrameTime;
    }

    /// <summary>
    /// Axes are held by the host; a key or button is down for the one frame after the host
    /// presses it.
    /// </summary>
    public static class Input
    {
        public static float GetAxis (string axisName)
        {
            return Host.axes.TryGetValue (axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown (string buttonName)
        {
            return Host.pressed.Contains (buttonName);
        }

        public static bool GetKeyDown (KeyCode key)
        {
            return Host.pressed.Contains (key.ToString ());
        }
    }

    public enum KeyCode
    {
        R
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            Console.WriteLine (message);
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.GetCurrentDirectory ();

        /// <summary>
        /// Set by Quit; the host stops when it sees it.
        /// </summary>
        public static bool quitRequested;

        public static void Quit ()
        {
            quitRequested = true;
        }
    }

    /// <summary>
    /// Public fields to and from JSON.
    /// </summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson (object obj)
        {
            return JsonSerializer.Serialize (obj, obj.GetType (), Options);
        }

        public static T FromJson<T> (string json)
        {
            return JsonSerializer.Deserialize<T> (json, Options);
        }
    }

    /// <summary>
    /// Has no effect here.
    /// </summary>
    [AttributeUsage (AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
    }
}
