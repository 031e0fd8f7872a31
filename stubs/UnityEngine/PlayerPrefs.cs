// Stand-in for the Unity engine (UnityEngine): PlayerPrefs — in memory, written to the host's file by Save, read back by Load.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        // Host side: where Save writes and Load reads; with no path, Save writes nothing.
        public static string FilePath { get; set; }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (string.IsNullOrEmpty(FilePath)) return;
            var rows = values.Select(p => new[] { p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Key, string.Format(CultureInfo.InvariantCulture, "{0}", p.Value) });
            var dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(rows.ToList()));
        }

        // Replaces the values in memory with the file's (none if there is no file).
        public static void Load()
        {
            values.Clear();
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath)) return;
            foreach (var row in JsonSerializer.Deserialize<List<string[]>>(File.ReadAllText(FilePath)))
                values[row[1]] = row[0] switch
                {
                    "int" => int.Parse(row[2], CultureInfo.InvariantCulture),
                    "float" => float.Parse(row[2], CultureInfo.InvariantCulture),
                    _ => (object)row[2],
                };
        }
    }
}
