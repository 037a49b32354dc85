// Stand-in for the Unity engine (not Unity): builds a prefab from its layout in data/prefabs/, the
// plain view of what the prefab holds. The layout is one JSON object: each key is a child path under
// the prefab's root ("" is the root), and its value may say "active": false (the child starts
// hidden) and give components by type name, each with its inspector values. A string given to a
// field of an engine object type is a child path; an array fills a list or array field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Layout
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static void Build(GameObject root, string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            JsonProperty[] entries = doc.RootElement.EnumerateObject().ToArray();
            foreach (JsonProperty e in entries)
            {
                Transform t = At(root, e.Name);
                if (e.Value.TryGetProperty("active", out JsonElement active)) t.gameObject.activeSelfField = active.GetBoolean();
            }
            foreach (JsonProperty e in entries)
                foreach (JsonProperty comp in e.Value.EnumerateObject())
                {
                    if (comp.Name == "active") continue;
                    Type type = FindType(comp.Name);
                    GameObject go = At(root, e.Name).gameObject;
                    Action<Component> inspector = c => { foreach (JsonProperty value in comp.Value.EnumerateObject()) Set(root, c, value); };
                    Component found = go.Find(type);
                    if (found != null) inspector(found);
                    else Engine.AddComponent(go, type, inspector);
                }
        }

        static Transform At(GameObject root, string path) { return path == "" ? root.transform : root.transform.Find(path); }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = a.GetType(name) ?? a.GetType("UnityEngine." + name);
                if (found != null) return types[name] = found;
            }
            throw new InvalidOperationException("Layout names an unknown component: " + name);
        }

        static void Set(GameObject root, Component c, JsonProperty value)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = c.GetType().GetField(value.Name, all);
            if (f != null) { f.SetValue(c, Convert(root, value.Value, f.FieldType)); return; }
            PropertyInfo p = c.GetType().GetProperty(value.Name, all)
                ?? throw new InvalidOperationException(c.GetType().Name + " has no member " + value.Name);
            p.SetValue(c, Convert(root, value.Value, p.PropertyType));
        }

        static object Convert(GameObject root, JsonElement v, Type type)
        {
            switch (v.ValueKind)
            {
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return v.GetBoolean();
                case JsonValueKind.Number:
                    return type.IsEnum ? Enum.ToObject(type, v.GetInt32()) : System.Convert.ChangeType(v.GetDouble(), type);
                case JsonValueKind.String:
                    string s = v.GetString();
                    if (type == typeof(GameObject)) return At(root, s).gameObject;
                    if (type == typeof(Transform)) return At(root, s);
                    if (typeof(Component).IsAssignableFrom(type)) return At(root, s).gameObject.GetComponent(type);
                    return type.IsEnum ? Enum.Parse(type, s) : s;
                case JsonValueKind.Array:
                    Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
                    foreach (JsonElement x in v.EnumerateArray()) list.Add(Convert(root, x, item));
                    if (!type.IsArray) return list;
                    Array arr = Array.CreateInstance(item, list.Count);
                    list.CopyTo(arr, 0);
                    return arr;
                default:
                    return null;
            }
        }
    }
}
