// Stand-in for the Unity engine (plain stand-in; no Unity here): Time, PlayerPrefs, Resources, Application, Input, Debug, Screen, LayerMask, attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Engine services are reduced to in-process tables and fixed values, with scene loading, input
    /// and object lookup forwarded to Host.
    /// </summary>
    public static class Time
    {
        internal static double t, ut;
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time => (float)t;
        public static float realtimeSinceStartup => (float)ut;
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Values live only in this in-memory dictionary and are lost when the process exits, unlike
    /// Unity, which writes PlayerPrefs to persistent storage.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> data = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => data[key] = value;
        public static void SetFloat(string key, float value) => data[key] = value;
        public static void SetString(string key, string value) => data[key] = value;
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) => data.Remove(key);
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> map = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (map.TryGetValue(path, out var o))
                return o;
            // Anything not registered in map is looked up only as a .txt file under a Resources
            // folder beside the executable, and is loaded as a TextAsset.
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } : null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isPlaying => true;

        public static void LoadLevel(string name)
        {
            if (Host.scenes.ContainsKey(name))
                Host.nextScene = name;
            else
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button == 0 && Host.MouseButton0Down;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 800 by 480 here, while Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public struct LayerMask
    {
        internal static Dictionary<string, int> names = new Dictionary<string, int>();

        public static int NameToLayer(string layerName) => layerName != null && names.TryGetValue(layerName, out var i) ? i : -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + (message ?? "Null"));
        public static void LogException(Exception e) => Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
    }
}
