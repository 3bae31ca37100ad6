// Stand-in for the Unity engine's PlayerPrefs (kept in memory, loaded from and saved to one text
// file) and Resources (read from the Resources folder beside the build: sprite atlases are lists of
// sprite names, prefabs are lists of object paths with their components).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;

        /// <summary>The file named by PLAYERPREFS_FILE, else PlayerPrefs.txt in the working directory.</summary>
        public static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path) ? "PlayerPrefs.txt" : path;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null) Load();
                return _values;
            }
        }

        internal static void Reload() { _values = null; }

        // One entry a line: key, type (i, f or s) and value, separated by tabs, escaped.
        static void Load()
        {
            _values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]), value = Unescape(parts[2]);
                _values[key] = parts[1] == "i" ? int.Parse(value) : parts[1] == "f" ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : (object)value;
            }
        }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : pair.Value.ToString();
                text.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(FilePath, text.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

        static string Unescape(string s)
        {
            var result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else result.Append(s[i]);
            }
            return result.ToString();
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object[]> _loaded = new Dictionary<string, Object[]>();
        static Dictionary<string, Type> _componentTypes;

        static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Clear() { _loaded.Clear(); }

        /// <summary>Everything the file at the path holds: the sprites of an atlas, or a prefab's root.</summary>
        static Object[] Assets(string path)
        {
            if (_loaded.TryGetValue(path, out Object[] assets)) return assets;
            string file = Path.Combine(Folder, path);
            if (File.Exists(file + ".sprites"))
                assets = File.ReadAllLines(file + ".sprites").Select(l => l.Trim()).Where(l => l.Length > 0)
                    .Select(n => (Object)new Sprite { name = n }).ToArray();
            else if (File.Exists(file + ".prefab"))
                assets = new Object[] { BuildPrefab(File.ReadAllLines(file + ".prefab")) };
            else
                assets = new Object[0];
            return _loaded[path] = assets;
        }

        // A prefab file: one object a line, "path: Component Component...", parents before children;
        // lines starting with # are comments.
        static GameObject BuildPrefab(string[] lines)
        {
            var objects = new Dictionary<string, GameObject>();
            using (EngineLoop.AssetScope())
            {
                foreach (string raw in lines)
                {
                    string line = raw.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    int colon = line.IndexOf(':');
                    string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                    int slash = path.LastIndexOf('/');
                    var go = new GameObject(path.Substring(slash + 1));
                    if (slash >= 0) go.transform.SetParent(objects[path.Substring(0, slash)].transform, false);
                    objects[path] = go;
                    if (colon < 0) continue;
                    foreach (string typeName in line.Substring(colon + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                        go.AddComponent(ComponentType(typeName));
                }
            }
            return objects.Values.First();
        }

        static Type ComponentType(string name)
        {
            if (_componentTypes == null)
                _componentTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
                {
                    try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
                }).Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
            if (_componentTypes.TryGetValue(name, out Type type)) return type;
            throw new ArgumentException("No component type " + name);
        }

        public static Object Load(string path) { return Assets(path).FirstOrDefault(); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            foreach (Object asset in Assets(path))
            {
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// A folder path finds nothing here, whereas Unity's LoadAll loads every asset in that
        /// folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object { return Assets(path).OfType<T>().ToArray(); }
    }
}
