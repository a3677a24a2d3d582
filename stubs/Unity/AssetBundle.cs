// Stand-in for the Unity engine (no Unity here): Resources text assets and asset bundles holding JSON views.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public byte[] bytes { get; }

        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public string text => new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true).ReadToEnd();
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".json", ".txt", ".bytes", ".csv", ".xml" };

        /// <summary>
        /// Only text files under Resources with one of these extensions are found, and they always
        /// become TextAssets, so any other T gets null, whereas Unity loads every asset type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            foreach (var ext in extensions)
            {
                var file = Path.Combine(Host.DataPath, "Resources", path + ext);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } as T;
                }
            }
            return null;
        }
    }

    public class AssetBundle : Object
    {
        JObject assets;
        readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

        public static AssetBundle LoadFromFile(string path)
        {
            // The archive is a JSON file of object trees, turned into GameObjects by View when an
            // asset is loaded, not a binary Unity bundle.
            var file = Path.Combine(Host.DataPath, path);
            if (!File.Exists(file))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var json = File.ReadAllText(file);
            return new AssetBundle { name = Path.GetFileName(file), assets = string.IsNullOrWhiteSpace(json) ? new JObject() : JObject.Parse(json) };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            // Each name is built once and the same prefab object is then returned on every later
            // call.
            if (!loaded.TryGetValue(name, out var prefab))
            {
                var node = assets?.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase))?.Value as JObject;
                if (node == null)
                {
                    return null;
                }
                loaded[name] = prefab = View.Build(node, name);
            }
            return prefab as T ?? prefab.GetComponent<T>();
        }
    }

    static class View
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Build(JObject node, string assetName)
        {
            var fields = new List<(object, JObject)>();
            var root = Make(node, null, fields, assetName);
            foreach (var (target, values) in fields)
            {
                foreach (var p in values.Properties())
                {
                    Set(target, p.Name, p.Value, root);
                }
            }
            return root;
        }

        static GameObject Make(JObject n, Transform parent, List<(object, JObject)> fields, string defaultName)
        {
            var g = new GameObject((string)n["name"] ?? defaultName, false) { active = (bool?)n["active"] ?? true };
            g.transform.SetParent(parent, false);
            foreach (JObject c in n["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]) ?? throw new InvalidDataException("View '" + defaultName + "': unknown component type '" + c["type"] + "'");
                var comp = type == typeof(Transform) ? g.transform : g.AddRaw(type);
                if (c["fields"] is JObject f)
                {
                    fields.Add((comp, f));
                }
            }
            foreach (JObject child in n["children"] ?? new JArray())
            {
                Make(child, g.transform, fields, "GameObject");
            }
            return g;
        }

        static Type FindType(string name)
        {
            lock (types)
            {
                if (!types.TryGetValue(name, out var found))
                {
                    found = Search(name);
                    if (found == null)
                    {
                        foreach (var a in AppDomain.CurrentDomain.GetAssemblies().ToArray())
                        {
                            foreach (var r in a.GetReferencedAssemblies())
                            {
                                try
                                {
                                    Assembly.Load(r);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        found = Search(name);
                    }
                    types[name] = found;
                }
                return found;
            }
        }

        static Type Search(string name)
        {
            var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null).ToArray();
                }
            }).Where(t => typeof(Component).IsAssignableFrom(t)).ToList();
            return all.FirstOrDefault(t => t.FullName == name) ?? all.FirstOrDefault(t => t.Name == name);
        }

        static void Set(object target, string name, JToken value, GameObject root)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, root));
                    return;
                }
                var p = t.GetProperty(name, Members);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, root));
                    return;
                }
            }
            throw new InvalidDataException("View '" + root.name + "': " + target.GetType().Name + " has no field or property '" + name + "'");
        }

        static object Convert(JToken v, Type t, GameObject root)
        {
            if (v.Type == JTokenType.Null)
            {
                return null;
            }
            if (v.Type == JTokenType.String && ((string)v).StartsWith("@") && (typeof(Object).IsAssignableFrom(t) || t == typeof(object)))
            {
                return Ref((string)v, t, root);
            }
            if (t == typeof(EventDelegate) && v is JObject d)
            {
                return Delegate(d, root);
            }
            if (t.IsEnum)
            {
                return v.Type == JTokenType.String ? Enum.Parse(t, (string)v, true) : Enum.ToObject(t, (long)v);
            }
            if (v is JArray a && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = a.Select(e => Convert(e, et, root)).ToList();
                if (t.IsArray)
                {
                    var r = Array.CreateInstance(et, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        r.SetValue(items[i], i);
                    }
                    return r;
                }
                var list = (IList)Activator.CreateInstance(t);
                items.ForEach(e => list.Add(e));
                return list;
            }
            if (v is JObject o && !t.IsValueType && t != typeof(object) && !typeof(Object).IsAssignableFrom(t))
            {
                var r = Activator.CreateInstance(t, true);
                foreach (var p in o.Properties())
                {
                    Set(r, p.Name, p.Value, root);
                }
                return r;
            }
            return v.ToObject(t);
        }

        static bool Is(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Name == name || t.FullName == name)
                {
                    return true;
                }
            }
            return false;
        }

        static object Ref(string s, Type t, GameObject root)
        {
            var hash = s.IndexOf('#');
            var path = (hash < 0 ? s : s.Substring(0, hash)).Substring(1);
            var g = root;
            if (path.Length > 0)
            {
                g = root.transform.Find(path)?.gameObject ?? throw new InvalidDataException("View '" + root.name + "': no object at '" + s + "'");
            }
            Component c;
            if (hash >= 0)
            {
                var typeName = s.Substring(hash + 1);
                c = g.components.Find(x => Is(x.GetType(), typeName));
            }
            else if (!typeof(Component).IsAssignableFrom(t))
            {
                return g;
            }
            else
            {
                c = g.components.Find(t.IsInstanceOfType);
            }
            return c ?? throw new InvalidDataException("View '" + root.name + "': no " + (hash < 0 ? t.Name : s.Substring(hash + 1)) + " on '" + s + "'");
        }

        static EventDelegate Delegate(JObject o, GameObject root)
        {
            var method = (string)o["method"];
            var target = (string)o["target"];
            MonoBehaviour mb = null;
            if (target != null && target.Contains('#'))
            {
                mb = (MonoBehaviour)Ref(target, typeof(MonoBehaviour), root);
            }
            else if (target != null)
            {
                var all = ((GameObject)Ref(target, typeof(GameObject), root)).GetComponents<MonoBehaviour>();
                mb = all.FirstOrDefault(x => Engine.Method(x.GetType(), method, -1) != null) ?? all.FirstOrDefault();
            }
            var d = new EventDelegate(mb, method);
            if (o["parameters"] is JArray ps)
            {
                d.mParameters = ps.Select(p => p.Type == JTokenType.String && ((string)p).StartsWith("@") ? new EventDelegate.Parameter((Object)Ref((string)p, typeof(object), root), null) : new EventDelegate.Parameter(p.ToObject<object>())).ToArray();
            }
            d.oneShot = (bool?)o["oneShot"] ?? false;
            return d;
        }
    }
}
