// Stand-in for UnityEngine.JsonUtility: JSON over public and [SerializeField] fields, nested
// [Serializable] classes/structs, arrays and List<T> (null lists/strings written as empty, as Unity does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var opts = new JsonSerializerOptions { WriteIndented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            return Write(obj, obj.GetType(), 0).ToJsonString(opts);
        }
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default;
            // A T deriving from MonoBehaviour is built here like any other type, while Unity's
            // FromJson throws an ArgumentException for such types.
            try { return (T)Read(JsonDocument.Parse(json).RootElement, typeof(T), null, 0); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Supported(f.FieldType));
        }
        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        static bool Composite(Type t) => !t.IsPrimitive && !t.IsEnum && (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly || t.IsValueType && t.Namespace == "UnityEngine");
        static bool Supported(Type t) { var e = Element(t); return e != null ? Element(e) == null && (Plain(e) || Composite(e)) : Plain(t) || Composite(t); }

        static JsonNode Write(object v, Type type, int depth)
        {
            // Every UnityEngine.Object reference inside the value is written with instanceID 0,
            // whereas Unity writes the referenced object's actual instance ID.
            if (typeof(Object).IsAssignableFrom(type) && depth > 0) return new JsonObject { ["instanceID"] = 0 };
            if (type == typeof(string)) return JsonValue.Create((string)v ?? "");
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (type == typeof(bool)) return JsonValue.Create((bool)v);
            if (type == typeof(float)) return JsonValue.Create((float)v);
            if (type == typeof(double)) return JsonValue.Create((double)v);
            if (type.IsPrimitive) return type == typeof(ulong) ? JsonValue.Create((ulong)v) : JsonValue.Create(Convert.ToInt64(v));
            var el = Element(type);
            if (el != null)
            {
                var a = new JsonArray();
                if (v != null) foreach (var x in (IEnumerable)v) a.Add(Write(x, el, depth + 1));
                return a;
            }
            var o = new JsonObject();
            if (depth > 10) return o;
            if (v == null) v = Create(type);
            foreach (var f in Fields(type)) o[f.Name] = Write(f.GetValue(v), f.FieldType, depth + 1);
            return o;
        }

        static object Create(Type t) => t == typeof(string) ? "" : t.IsValueType || t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        static object Read(JsonElement e, Type type, object existing, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type) && depth > 0) return existing;
            if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText();
            if (type == typeof(bool)) return e.ValueKind == JsonValueKind.True || e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0;
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive)
            {
                if (e.ValueKind != JsonValueKind.Number) return existing ?? Activator.CreateInstance(type);
                if (type == typeof(float)) return e.GetSingle();
                if (type == typeof(double)) return e.GetDouble();
                return e.TryGetInt64(out var l) ? Convert.ChangeType(l, type) : Convert.ChangeType(Math.Round(e.GetDouble()), type);
            }
            var el = Element(type);
            if (el != null)
            {
                if (e.ValueKind != JsonValueKind.Array) return existing;
                var items = e.EnumerateArray().Select(x => Read(x, el, null, depth + 1)).ToArray();
                if (type.IsArray) { var a = Array.CreateInstance(el, items.Length); for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i); return a; }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in items) list.Add(x);
                return list;
            }
            if (e.ValueKind != JsonValueKind.Object) return existing;
            var obj = existing ?? Create(type);
            foreach (var f in Fields(type))
                if (e.TryGetProperty(f.Name, out var p)) f.SetValue(obj, Read(p, f.FieldType, f.GetValue(obj), depth + 1));
            return obj;
        }
    }
}
