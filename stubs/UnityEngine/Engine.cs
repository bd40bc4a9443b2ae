// Stand-ins for UnityEngine's Time, Debug, Application, Screen, PlayerPrefs (in memory), Input,
// KeyCode, LayerMask, Resources, TextAsset and SceneManagement.SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float unscaledDeltaTime { get; internal set; }
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static int errorCount;

        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { errorCount++; Console.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { errorCount++; Console.WriteLine("Exception: " + e); }
    }

    public static class Application
    {
        public static bool isPlaying = true;
        public static bool quitRequested;
        public static string loadedLevelName { get; internal set; }

        /// <summary>
        /// This only logs and sets a flag, and the program goes on running. A Unity player would
        /// shut down here.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application: quit");
            quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed width. Unity reports the real width of the screen or window in pixels.
        /// </summary>
        public static int width = 1280;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// The values live only in memory for this run and are never written out. Unity saves
        /// PlayerPrefs to disk, so they last across runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() { values.Clear(); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
    }

    public enum KeyCode { C, Q, V }

    public static class Input
    {
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();

        public static bool GetKeyDown(KeyCode key) { int f; return downFrame.TryGetValue(key, out f) && f == Time.frameCount; }

        // The host presses a key; it is down during the next frame.
        public static void PressKey(KeyCode key) { downFrame[key] = Time.frameCount + 1; }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come from this fixed table. Unity reads them from the project's layer
        /// settings. An unknown name gives -1 here and in Unity.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Vehicle", "Ground" };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // The prefab that the host registered under the path, else a JSON file under Resources/ beside
        // the program, else null.
        public static Object Load(string path)
        {
            GameObject prefab;
            if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as the engine's does.
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
