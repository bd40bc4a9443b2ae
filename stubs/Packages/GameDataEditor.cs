// Stand-in for the Game Data Editor runtime: reads the JSON game data through Resources and keeps one
// data object per key, so what the game sets on it is what it reads later.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEData
    {
        void LoadFromDict(string dataKey, Dictionary<string, object> dict);
    }

    public static class GDEDataManager
    {
        static readonly Dictionary<string, string> schemas = new Dictionary<string, string>();

        public static Dictionary<string, object> DataDictionary { get; private set; }

        public static bool Init(string dataFilePath)
        {
            TextAsset file = Resources.Load(dataFilePath) as TextAsset;
            if (file == null) return false;
            DataDictionary = (Dictionary<string, object>)Convert(JsonDocument.Parse(file.text).RootElement);
            schemas.Clear();
            foreach (KeyValuePair<string, object> entry in DataDictionary)
            {
                Dictionary<string, object> fields = entry.Value as Dictionary<string, object>;
                object schema;
                if (fields != null && fields.TryGetValue("_gdeSchema", out schema)) schemas[entry.Key] = (string)schema;
            }
            return true;
        }

        public static bool GetAllDataKeysBySchema(string schema, out List<string> dataKeys)
        {
            dataKeys = new List<string>();
            foreach (KeyValuePair<string, string> entry in schemas) if (entry.Value == schema) dataKeys.Add(entry.Key);
            return dataKeys.Count > 0;
        }

        static object Convert(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
                    return list;
                case JsonValueKind.Number:
                    int i;
                    return e.TryGetInt32(out i) ? (object)i : (float)e.GetDouble();
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }

    public static class GDEExtensionMethods
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> data, string key, out T value) where T : IGDEData, new()
        {
            object found;
            value = default(T);
            if (data == null || !data.TryGetValue(key, out found)) return false;
            if (!(found is T))
            {
                T loaded = new T();
                loaded.LoadFromDict(key, (Dictionary<string, object>)found);
                data[key] = found = loaded;
            }
            value = (T)found;
            return true;
        }

        public static bool TryGetInt(this Dictionary<string, object> data, string key, out int value)
        {
            object v;
            bool ok = data.TryGetValue(key, out v) && (v is int || v is float);
            value = ok ? System.Convert.ToInt32(v) : 0;
            return ok;
        }

        public static bool TryGetFloat(this Dictionary<string, object> data, string key, out float value)
        {
            object v;
            bool ok = data.TryGetValue(key, out v) && (v is int || v is float);
            value = ok ? System.Convert.ToSingle(v) : 0;
            return ok;
        }

        public static bool TryGetBool(this Dictionary<string, object> data, string key, out bool value)
        {
            object v;
            bool ok = data.TryGetValue(key, out v) && v is bool;
            value = ok && (bool)v;
            return ok;
        }

        public static bool TryGetString(this Dictionary<string, object> data, string key, out string value)
        {
            object v;
            bool ok = data.TryGetValue(key, out v) && v is string;
            value = ok ? (string)v : "";
            return ok;
        }

        public static bool TryGetIntList(this Dictionary<string, object> data, string key, out List<int> value)
        {
            object v;
            value = new List<int>();
            if (!data.TryGetValue(key, out v) || !(v is List<object>)) return false;
            foreach (object item in (List<object>)v) value.Add(System.Convert.ToInt32(item));
            return true;
        }

        public static bool TryGetStringList(this Dictionary<string, object> data, string key, out List<string> value)
        {
            object v;
            value = new List<string>();
            if (!data.TryGetValue(key, out v) || !(v is List<object>)) return false;
            foreach (object item in (List<object>)v) value.Add((string)item);
            return true;
        }
    }
}
