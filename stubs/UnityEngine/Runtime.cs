// Stand-in for the Unity engine: time, input, log, PlayerPrefs and the coroutine wait. Input is
// held by the host; PlayerPrefs live in memory for one run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        static string[] held = new string[0];
        static int heldFrames;

        /// <summary>
        /// The host holds these keys and buttons from the next frame on; none releases them.
        /// </summary>
        public static void Hold(params string[] names)
        {
            held = names;
            heldFrames = 0;
        }

        internal static void NextFrame()
        {
            heldFrames++;
        }

        public static bool GetKey(KeyCode key)
        {
            return GetButton(key.ToString());
        }

        // Only in the first frame of a hold.
        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key) && heldFrames == 0;
        }

        public static bool GetButton(string buttonName)
        {
            return Array.IndexOf(held, buttonName) >= 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return prefs.TryGetValue(key, out object value) ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            prefs[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }
    }
}
