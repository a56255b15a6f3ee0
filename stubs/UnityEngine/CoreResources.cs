// Stand-in for UnityEngine.Resources (Unity engine): JSON assets ("$type" + fields) and .txt text assets.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root;  // folder of the assets; null = <AppContext.BaseDirectory>/Resources
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        private static string Dir => Root ?? Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static void Clear() { foreach (Object o in cache.Values) o.destroyed = true; cache.Clear(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue(path, out Object o) || !o)
            {
                string f = Path.Combine(Dir, path);
                if (File.Exists(f + ".json")) o = FromJObject(JObject.Parse(File.ReadAllText(f + ".json")), type, path);
                else if (File.Exists(f + ".txt")) o = new TextAsset(File.ReadAllText(f + ".txt")) { name = Path.GetFileName(path) };
                else Engine.assets.TryGetValue(path, out o);
                if (o == null) return null;
                cache[path] = o;
            }
            return As(o, type);
        }

        private static Object As(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);

        public static Object[] LoadAll(string path, Type type)
        {
            var l = new List<Object>();
            string d = Path.Combine(Dir, path);
            if (Directory.Exists(d))
            {
                var files = new List<string>(Directory.GetFiles(d, "*.*", SearchOption.AllDirectories));
                files.Sort(StringComparer.Ordinal);
                foreach (string f in files)
                {
                    string ext = Path.GetExtension(f);
                    // Only .json and .txt files under the folder are listed, so assets that Load
                    // finds through Engine.assets are left out, while Unity's LoadAll returns
                    // every asset in the folder.
                    if (ext != ".json" && ext != ".txt") continue;
                    string rel = Path.GetRelativePath(Dir, f);
                    Object o = Load(rel.Substring(0, rel.Length - ext.Length).Replace('\\', '/'), type);
                    if (o != null && !l.Contains(o)) l.Add(o);
                }
            }
            return l.ToArray();
        }


        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = Type.GetType(name);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) t ??= a.GetType(name);
            return types[name] = t;
        }

        // An asset from a JSON object: "$type" (full type name; else `type`), then its serialized fields.
        internal static Object FromJObject(JObject jo, Type type, string path)
        {
            string tn = (string)jo["$type"];
            Type t = tn != null ? FindType(tn) : type;
            if (t == null || t.IsAbstract || !typeof(Object).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                Debug.LogError("Resources: cannot create asset of type " + (tn ?? type.FullName) + (path != null ? " at " + path : ""));
                return null;
            }
            jo.Remove("$type");
            var o = (Object)Clone.New(t);
            o.objName = path != null ? Path.GetFileName(path) : (string)jo["name"] ?? t.Name;
            if (path != null) cache[path] = o;
            JsonSerializer.Create(UnityJson.Settings).Populate(jo.CreateReader(), o);
            if (o is ScriptableObject) { Engine.SendRaw(o, "Awake"); Engine.SendRaw(o, "OnEnable"); }
            return o;
        }

        // A name given in JSON for a UnityEngine.Object field: registered asset, Resources path, else a blank placeholder.
        internal static Object Resolve(string name, Type type)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (Engine.assets.TryGetValue(name, out Object a) && As(a, type) is Object x) return x;
            if (File.Exists(Path.Combine(Dir, name + ".json")) || File.Exists(Path.Combine(Dir, name + ".txt")))
                return Load(name, type);
            if (type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
            {
                Debug.LogWarning("Resources: no asset named '" + name + "' for a " + type.Name + " field");
                return null;
            }
            var o = (Object)Clone.New(type);
            o.objName = name;
            return o;
        }
    }
}
