// Replacement for the GameDataEditor add-on's runtime (own plain code): items from a JSON data file, changes kept in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public abstract class IGDEData
    {
        protected string _key;

        public string Key
        {
            get { return _key; }
        }

        public abstract void LoadFromDict(string dataKey, Dictionary<string, object> dict);
        public abstract void LoadFromSavedData(string dataKey);
    }

    public static class GDEDataManager
    {
        const char ListSeparator = ',';

        static GDEDataManager()
        {
            Host.Resetting += () => DataDictionary = null;
        }

        // Item key -> (field -> bool, int, float, string or List<object>).
        public static Dictionary<string, object> DataDictionary { get; private set; }

        public static bool Init(string dataFileName)
        {
            TextAsset file = Resources.Load<TextAsset>(dataFileName);
            if (file == null)
                return false;
            using (JsonDocument doc = JsonDocument.Parse(file.text))
                DataDictionary = (Dictionary<string, object>)ToValue(doc.RootElement);
            return true;
        }

        static object ToValue(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                        dict[p.Name] = ToValue(p.Value);
                    return dict;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement x in e.EnumerateArray())
                        list.Add(ToValue(x));
                    return list;
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    int i;
                    return e.TryGetInt32(out i) ? (object)i : e.GetSingle();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        public static bool Get(string key, out Dictionary<string, object> data)
        {
            object item = null;
            if (DataDictionary != null && key != null)
                DataDictionary.TryGetValue(key, out item);
            data = item as Dictionary<string, object>;
            return data != null;
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        // A custom value is saved as its item key; a list as the item keys joined.
        public static T GetCustom<T>(string key, T defaultValue) where T : IGDEData, new()
        {
            T value;
            return DataDictionary.TryGetCustom(PlayerPrefs.GetString(key, ""), out value) ? value : defaultValue;
        }

        public static void SetCustom<T>(string key, T value) where T : IGDEData
        {
            PlayerPrefs.SetString(key, value == null ? "" : value.Key);
        }

        public static List<T> GetCustomList<T>(string key, List<T> defaultValue) where T : IGDEData, new()
        {
            if (!PlayerPrefs.HasKey(key))
                return defaultValue;
            List<T> list = new List<T>();
            foreach (string itemKey in PlayerPrefs.GetString(key).Split(ListSeparator, StringSplitOptions.RemoveEmptyEntries))
            {
                T value;
                if (DataDictionary.TryGetCustom(itemKey, out value))
                    list.Add(value);
            }
            return list;
        }

        public static void SetCustomList<T>(string key, List<T> value) where T : IGDEData
        {
            PlayerPrefs.SetString(key, string.Join(ListSeparator, value.ConvertAll(x => x.Key)));
        }

        public static void ResetToDefault(string itemKey, string fieldName)
        {
            PlayerPrefs.DeleteKey(itemKey + "_" + fieldName);
        }
    }

    public static class GDEDictionaryExtensions
    {
        static bool TryGet<T>(Dictionary<string, object> dict, string key, out T value)
        {
            value = default(T);
            object o;
            if (dict == null || key == null || !dict.TryGetValue(key, out o) || !(o is IConvertible))
                return false;
            value = (T)Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
            return true;
        }

        public static bool TryGetBool(this Dictionary<string, object> dict, string key, out bool value)
        {
            return TryGet(dict, key, out value);
        }

        public static bool TryGetInt(this Dictionary<string, object> dict, string key, out int value)
        {
            return TryGet(dict, key, out value);
        }

        public static bool TryGetFloat(this Dictionary<string, object> dict, string key, out float value)
        {
            return TryGet(dict, key, out value);
        }

        public static bool TryGetString(this Dictionary<string, object> dict, string key, out string value)
        {
            return TryGet(dict, key, out value);
        }

        // Called on the data dictionary with an item key: that item, loaded.
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : IGDEData, new()
        {
            value = default(T);
            object item;
            if (dict == null || key == null || !dict.TryGetValue(key, out item))
                return false;
            value = new T();
            value.LoadFromDict(key, item as Dictionary<string, object>);
            return true;
        }

        // Called on an item's fields: the field's item keys, each loaded (empty when the field is missing).
        public static bool TryGetCustomList<T>(this Dictionary<string, object> dict, string fieldKey, out List<T> value) where T : IGDEData, new()
        {
            value = new List<T>();
            object o;
            if (dict == null || !dict.TryGetValue(fieldKey, out o) || !(o is List<object>))
                return false;
            foreach (object itemKey in (List<object>)o)
            {
                T item;
                if (GDEDataManager.DataDictionary.TryGetCustom(itemKey as string, out item))
                    value.Add(item);
            }
            return true;
        }
    }
}
