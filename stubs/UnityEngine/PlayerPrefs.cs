// Stand-in for the Unity engine's PlayerPrefs: ints, floats and strings by key, kept in a file in PlayerPrefs.Folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // The file is read again when the folder changes (tests set a temporary folder).
        public static string Folder = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".taxi-prefs");

        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, object> _values;
        private static string _loadedFrom;

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        // A key holding another type gives the default, as in Unity.
        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        // One line a key: type letter (i, f, s), key and value, separated by tabs, with \ \t \n \r escaped.
        private static void Save()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind;
                string value;
                if (pair.Value is int)
                {
                    kind = "i";
                    value = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
                }
                else if (pair.Value is float)
                {
                    kind = "f";
                    value = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
                }
                else
                {
                    kind = "s";
                    value = (string)pair.Value;
                }
                text.Append(kind).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
            }
            Directory.CreateDirectory(Folder);
            string path = Path.Combine(Folder, FileName);
            File.WriteAllText(path + ".tmp", text.ToString());
            File.Move(path + ".tmp", path, true);
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                string path = Path.Combine(Folder, FileName);
                if (_values == null || _loadedFrom != path)
                {
                    _values = Load(path);
                    _loadedFrom = path;
                }
                return _values;
            }
        }

        /// <summary>
        /// Each change rewrites the whole file at once; Unity keeps changes in memory and writes
        /// them to disk when the application quits or when the public PlayerPrefs.Save is called,
        /// while this stub's Save is private and runs only on SetInt, SetFloat, SetString and a
        /// successful DeleteKey.
        /// </summary>
        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        private static Dictionary<string, object> Load(string path)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            if (!File.Exists(path))
            {
                return values;
            }
            foreach (string line in File.ReadAllText(path).Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                {
                    continue;
                }
                string key = Unescape(parts[1]);
                string value = Unescape(parts[2]);
                if (parts[0] == "i")
                {
                    values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (parts[0] == "f")
                {
                    values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                }
                else
                {
                    values[key] = value;
                }
            }
            return values;
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    i++;
                    c = s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i];
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
