// Stand-in for UnityEngine.PlayerPrefs: key/value store kept in a text file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> data;
        private static string folder;

        private static string Store
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, object> Data
        {
            get
            {
                if (data == null || folder != EngineHost.PersistentDataPath)
                {
                    folder = EngineHost.PersistentDataPath;
                    data = new Dictionary<string, object>();
                    if (File.Exists(Store))
                    {
                        foreach (string[] line in File.ReadAllLines(Store).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                        {
                            string value = Uri.UnescapeDataString(line[2]);
                            data[Uri.UnescapeDataString(line[1])] = line[0] == "i" ? int.Parse(value, CultureInfo.InvariantCulture)
                                : line[0] == "f" ? float.Parse(value, CultureInfo.InvariantCulture) : (object)value;
                        }
                    }
                }
                return data;
            }
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Data.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Get(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Data[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Data[key] = value;
        }

        public static void SetString(string key, string value)
        {
            Data[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Data.ContainsKey(key);
        }

        /// <summary>
        /// Values reach the file only when Save runs; unlike Unity, which also writes prefs when
        /// the application quits, nothing here saves on exit. A change of
        /// EngineHost.PersistentDataPath makes Data reload from the file, so unsaved values are
        /// lost.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(Store, Data.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }
}
