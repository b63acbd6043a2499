// Stand-in for Unity's assets and their loading: Resources (a registry the host fills, plus the
// Resources/ folder for text), TextAsset, Sprite, Material, AudioClip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
        static readonly string[] textExtensions = { ".csv", ".txt", ".json", ".bytes", ".xml" };

        /// <summary>Host/scene builders register prefabs, sprites and other assets under a Resources path.</summary>
        public static void Register(string path, Object asset)
        {
            if (string.IsNullOrEmpty(asset.name)) asset.name = Path.GetFileName(path);
            registry[path] = asset;
        }
        internal static void Clear() { registry.Clear(); cache.Clear(); }

        static Object As(Object o, Type type) =>
            type.IsInstanceOfType(o) ? o : o is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (registry.TryGetValue(path, out var r)) return As(r, type);
            if (cache.TryGetValue((type, path), out var c)) return c;
            // For Sprite, Material and AudioClip this makes and caches a new asset named after the
            // path even when nothing was registered there, whereas Unity's Resources.Load returns
            // null for a path with no asset.
            Object made = null;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                var file = textExtensions.Select(e => Path.Combine(AppContext.BaseDirectory, "Resources", path + e)).FirstOrDefault(File.Exists);
                if (file != null) made = new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            else if (type == typeof(Sprite)) made = new Sprite { name = Path.GetFileName(path) };
            else if (type == typeof(Material)) made = new Material(Path.GetFileName(path));
            else if (type == typeof(AudioClip)) made = new AudioClip { name = Path.GetFileName(path) };
            if (made != null) cache[(type, path)] = made;
            return made;
        }

        /// <summary>Registered assets under folder/, ordered by name.</summary>
        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var prefix = path.TrimEnd('/') + "/";
            var found = registry.Where(kv => path.Length == 0 || kv.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) || kv.Key.Equals(path, StringComparison.OrdinalIgnoreCase))
                .Select(kv => As(kv.Value, type)).Where(o => o != null).ToList();
            return found.OrderBy(o => o.name, StringComparer.Ordinal).ToArray();
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class AudioClip : Object { }
}
