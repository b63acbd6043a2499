// Stand-in for UnityEngine's static services: Debug, Application, Screen, PlayerPrefs, LayerMask,
// SceneManager/Scene, and the SerializeField and Header attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => EngineHost.Write(message?.ToString() ?? "Null");
        public static void LogError(object message) => EngineHost.Write("Error: " + (message ?? "Null"));
        public static void LogException(Exception exception) => EngineHost.Write("Exception: " + exception.GetType().Name + ": " + exception.Message);
    }

    public enum SystemLanguage { English = 10, Korean = 23 }

    public static class Application
    {
        public static string persistentDataPath => EngineHost.DataPath;
        /// <summary>Set by Quit(): the host shows it (a stand-in has no process to end).</summary>
        public static bool quitRequested { get; private set; }
        /// <summary>
        /// Unlike Unity, where Quit ends the player, this stub only sets quitRequested and at once
        /// calls OnApplicationQuit on each script not destroyed, and the caller keeps running.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
            foreach (var mb in EngineHost.Scripts()) if (!mb.destroyed) mb.Call("OnApplicationQuit", null, false);
        }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        internal static void Reset()
        {
            quitRequested = false; systemLanguage = SystemLanguage.English;
            Screen.width = 1920; Screen.height = 1080;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        /// <summary>
        /// The size changes at once here and fullscreen is ignored, while Unity applies a
        /// resolution switch when the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    /// <summary>Key/value prefs kept in DataPath/PlayerPrefs.json, written on every change.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs = new Dictionary<string, string>();
        static string File => Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");
        internal static void Load()
        {
            prefs = System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }
        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }
        /// <summary>
        /// Unlike Unity, where prefs reach disk on Save or a normal quit, every set here, and every
        /// DeleteKey that removes a key, rewrites the file at once.
        /// </summary>
        static void Set(string key, string v) { prefs[key] = v; Save(); }
        static string Get(string key, char kind) => prefs.TryGetValue(key, out var v) && v[0] == kind ? v.Substring(1) : null;
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) { if (prefs.Remove(key)) Save(); }
    }

    /// <summary>Layer masks over a name table: Unity's builtin layers plus those scene builders Define.</summary>
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        internal static void ResetLayers()
        {
            Array.Clear(names);
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }
        static LayerMask() => ResetLayers();
        public static void Define(int layer, string name) => names[layer] = name;
        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        /// <summary>Queued: the host's scene builder runs at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => EngineHost.pendingScene = sceneName;
        public static Scene GetActiveScene() => EngineHost.activeScene;
    }
}
