// Stand-in for the Unity engine, not the engine: PlayerPrefs kept in a text file, a line a key,
// written at each change so that a later run still sees them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        /// <summary>The host's choice of file; its keys are read at the first use.</summary>
        public static void Open(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(kv => kv[0], kv => kv[1])
                        : new Dictionary<string, string>();
                return values;
            }
        }

        // Each value is kept behind a letter for its type; a key read as another type gives the default.
        static string Get(string key, char type)
        {
            string value;
            return Values.TryGetValue(key, out value) && value[0] == type ? value.Substring(1) : null;
        }

        static void Set(string key, char type, string value)
        {
            Values[key] = type + value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "\t" + kv.Value));
        }
    }
}
