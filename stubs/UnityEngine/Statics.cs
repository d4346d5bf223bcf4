// Stand-in for the Unity engine's statics: Time, Input, PlayerPrefs, Screen, Application, Debug and
// SceneManager. Not Unity: plain replacements; what would leave the game (a scene load, a quit, a web
// page) is only kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame's time times timeScale, set by the host each frame.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        internal static double now;
    }

    public static class Input
    {
        internal static Dictionary<KeyCode, int> taps = new Dictionary<KeyCode, int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { int f; return taps.TryGetValue(key, out f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return GetKeyDown(key); }

        // The game's axes are Horizontal and Vertical; another name throws, as in Unity.
        public static float GetAxis(string axisName)
        {
            if (axisName != "Horizontal" && axisName != "Vertical")
                throw new ArgumentException("Input Axis " + axisName + " is not setup.");
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Screen
    {
        // There is no screen here.
        public static void SetResolution(int width, int height, bool fullscreen) { }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool quitAsked;
        public static string urlOpened;

        public static void LoadLevel(int index) { Host.LoadScene(index.ToString()); }
        public static void LoadLevel(string name) { Host.LoadScene(name); }
        public static void Quit() { quitAsked = true; }
        public static void OpenURL(string url) { urlOpened = url; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.LoadScene(sceneName); }
    }
}
