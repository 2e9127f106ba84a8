// Stand-in for Unity's PlayerPrefs (kept in a JSON file) and JsonUtility (public and [SerializeField] fields,
// no constructor called) (UnityEngine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    /// <summary>Kept in the file named by UNITY_PLAYERPREFS, else playerprefs.json in the working folder; each Set writes it.</summary>
    public static class PlayerPrefs
    {
        private static string loadedFrom;
        private static JsonObject values;

        private static string path => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");
        private static JsonObject data
        {
            get
            {
                string p = path;
                if (loadedFrom != p)
                {
                    loadedFrom = p;
                    values = File.Exists(p) ? JsonNode.Parse(File.ReadAllText(p)) as JsonObject ?? new JsonObject() : new JsonObject();
                }
                return values;
            }
        }
        private static void set(string key, JsonNode value) { data[key] = value; Save(); }
        public static void Save() => File.WriteAllText(path, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));

        public static int GetInt(string key, int defaultValue = 0) => data[key] is JsonValue v && v.TryGetValue(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => data[key] is JsonValue v && v.TryGetValue(out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data[key] is JsonValue v && v.TryGetValue(out string s) ? s : defaultValue;
        public static void SetInt(string key, int value) => set(key, JsonValue.Create(value));
        public static void SetFloat(string key, float value) => set(key, JsonValue.Create(value));
        public static void SetString(string key, string value) => set(key, JsonValue.Create(value));
    }

    public static class JsonUtility
    {
        private static IEnumerable<FieldInfo> serialized(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            object o = RuntimeHelpers.GetUninitializedObject(type);
            fill(o, JsonNode.Parse(json) as JsonObject ?? throw new ArgumentException("JSON parse error: not an object"));
            return o;
        }

        private static void fill(object o, JsonObject json)
        {
            foreach (FieldInfo f in serialized(o.GetType()))
                if (json.TryGetPropertyValue(f.Name, out JsonNode node)) f.SetValue(o, read(node, f.FieldType));
        }

        private static object read(JsonNode node, Type type)
        {
            if (node == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return node.GetValue<object>().ToString();
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<int>());
            if (type == typeof(bool)) return node.GetValue<bool>();
            if (type.IsPrimitive) return Convert.ChangeType(node.GetValue<double>(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                JsonArray items = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(read(items[i], type.GetElementType()), i);
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode item in node.AsArray()) list.Add(read(item, type.GetGenericArguments()[0]));
                return list;
            }
            object o = RuntimeHelpers.GetUninitializedObject(type);
            fill(o, node.AsObject());
            return o;
        }

        public static string ToJson(object o) => ToJson(o, false);
        public static string ToJson(object o, bool prettyPrint) =>
            o == null ? "" : write(o, o.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });

        private static JsonNode write(object v, Type type)
        {
            if (v == null) return type == typeof(string) ? JsonValue.Create("") : null;
            if (type == typeof(string)) return JsonValue.Create((string)v);
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt32(v));
            if (v is bool b) return JsonValue.Create(b);
            if (type.IsPrimitive) return JsonValue.Create(v is float f ? (double)(decimal)f : Convert.ToDouble(v));
            if (v is IList list)
            {
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                JsonArray array = new JsonArray();
                foreach (object item in list) array.Add(write(item, element));
                return array;
            }
            JsonObject obj = new JsonObject();
            foreach (FieldInfo f in serialized(type)) obj[f.Name] = write(f.GetValue(v), f.FieldType);
            return obj;
        }
    }
}
