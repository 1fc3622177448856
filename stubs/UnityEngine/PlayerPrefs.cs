// Stand-in for UnityEngine.PlayerPrefs (Unity engine is not available here).
// Values live in <Application.persistentDataPath>/PlayerPrefs.json (readable JSON, one property a key),
// written at each Set; the file is read again whenever persistentDataPath differs from the folder last read.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string s_folder;
        private static JsonObject s_values;

        /// <summary>
        /// Unity keeps player prefs in a per-platform store tied to company and product name (the
        /// registry on Windows, a plist on macOS), not in a JSON file under persistentDataPath.
        /// </summary>
        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static JsonObject Values
        {
            get
            {
                if (s_values == null || s_folder != Application.persistentDataPath)
                {
                    s_folder = Application.persistentDataPath;
                    s_values = File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject : null;
                    s_values = s_values ?? new JsonObject();
                }
                return s_values;
            }
        }

        private static void Write()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, Values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values[key] is JsonValue v && v.TryGetValue(out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Write();
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Values[key] is JsonValue v && v.TryGetValue(out float f) ? f : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Write();
        }
    }
}
