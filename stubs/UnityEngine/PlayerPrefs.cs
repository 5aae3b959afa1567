// Stand-in for UnityEngine.PlayerPrefs: a key-value store of ints, floats and strings, written to
// the file Engine.PrefsPath on Save() and read back from it on the next launch.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Any thread reaches these values with no check here, where Unity throws when a
        /// PlayerPrefs call comes from outside the main thread.
        /// </summary>
        private static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }

        // Each value is kept with its type, as "i:", "f:" or "s:" before it.
        public static void Save()
        {
            Dictionary<string, string> file = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                switch (pair.Value)
                {
                    case int i: file[pair.Key] = "i:" + i.ToString(CultureInfo.InvariantCulture); break;
                    case float f: file[pair.Key] = "f:" + f.ToString("R", CultureInfo.InvariantCulture); break;
                    default: file[pair.Key] = "s:" + pair.Value; break;
                }
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(Engine.PrefsPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Engine.PrefsPath, JsonSerializer.Serialize(file, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(Engine.PrefsPath))
                return;
            Dictionary<string, string> file = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Engine.PrefsPath));
            foreach (KeyValuePair<string, string> pair in file)
            {
                string text = pair.Value.Substring(2);
                switch (pair.Value[0])
                {
                    case 'i': values[pair.Key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case 'f': values[pair.Key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                    default: values[pair.Key] = text; break;
                }
            }
        }

        // For the host's `prefs` command: every key with its value.
        public static IEnumerable<KeyValuePair<string, object>> All
        {
            get { return values; }
        }
    }
}
