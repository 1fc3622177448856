// Stand-in for ToolBox.Serialization.DataSerializer (the ToolBox serialization package is not available here).
// Values are kept by key and written together to one readable JSON file, <persistentDataPath>/SaveData.json.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

namespace ToolBox.Serialization
{
    public static class DataSerializer
    {
        private const string FILE_NAME = "SaveData.json";

        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
        private static JsonObject _data;
        private static string _folder;
        private static System.DateTime _fileTime;

        public static void Save<T>(string key, T data)
        {
            LoadFile();
            _data[key] = JsonSerializer.SerializeToNode(data, _options);
        }

        public static bool TryLoad<T>(string key, out T data)
        {
            LoadFile();
            if (_data.TryGetPropertyValue(key, out var node) && node != null)
            {
                data = node.Deserialize<T>(_options);
                return true;
            }
            data = default;
            return false;
        }

        public static void SaveDataFile()
        {
            LoadFile();
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, FILE_NAME);
            File.WriteAllText(path, _data.ToJsonString(_options));
            _fileTime = File.GetLastWriteTimeUtc(path);
        }

        public static void DeleteAll()
        {
            LoadFile();
            _data = new JsonObject();
            SaveDataFile();
        }

        /// <summary>
        /// Reads the file (again) whenever persistentDataPath differs from the folder last read,
        /// or the file was changed since it was last read or written.
        /// </summary>
        private static void LoadFile()
        {
            var folder = Application.persistentDataPath;
            var path = Path.Combine(folder, FILE_NAME);
            var fileTime = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : default;
            if (_data != null && folder == _folder && fileTime == _fileTime)
            {
                return;
            }
            _folder = folder;
            _fileTime = fileTime;
            _data = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
        }
    }
}
