// Stand-in for Unity's Resources folder (not Unity's code): PATH.json or PATH.txt as a TextAsset,
// PATH.prefab as a GameObject built from a view file (outside the scene until it is instantiated),
// PATH.png as a Sprite and PATH.wav as an AudioClip (blank placeholders), under the output's
// Resources folder. An unknown path gives null.
//
// A view file is one JSON object: name, tag, layer, active, position, rotation (Euler angles),
// scale, rect (a RectTransform, with size as its sizeDelta), components and children. A component
// is {"type": "Name", field: value, ...}: numbers, strings, enums by name, vectors and colours as
// arrays, materials as an array of colours, "#path" for an object of the same file (the path from
// its root, "#" for the root itself), an asset by its Resources path, and for a Button "onClick":
// [{"target": "#path", "method": "Name"}].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static Object Load(string path, Type type)
        {
            // A file is picked by extension order before the type is checked, so a path with both
            // a .prefab and a .png gives null for a Sprite here, while Unity returns the asset of
            // the requested type.
            var o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out var found)) return found;
            var file = Path.Combine(Root, path);
            Object o = null;
            if (File.Exists(file + ".prefab")) o = ViewLoader.Build(JObject.Parse(File.ReadAllText(file + ".prefab")));
            else if (File.Exists(file + ".json")) o = new TextAsset(File.ReadAllText(file + ".json"));
            else if (File.Exists(file + ".txt")) o = new TextAsset(File.ReadAllText(file + ".txt"));
            else if (File.Exists(file + ".png")) o = new Sprite();
            else if (File.Exists(file + ".wav")) o = new AudioClip();
            if (o == null) return null;
            if (!(o is GameObject)) o.name = Path.GetFileName(path);
            cache[path] = o;
            return o;
        }
    }

    static class ViewLoader
    {
        public static GameObject Build(JObject view)
        {
            GameObject.creatingAsset = true;
            try
            {
                var fill = new List<Action>();
                var root = Make(view, null, fill);
                root.inScene = false;
                foreach (var f in fill) f();
                return root;
            }
            finally
            {
                GameObject.creatingAsset = false;
            }
        }

        static GameObject Make(JObject v, Transform parent, List<Action> fill)
        {
            bool rect = v["rect"] != null || v["size"] != null;
            var go = new GameObject((string)v["name"] ?? "GameObject", rect ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = (string)v["tag"] ?? "Untagged";
            go.layer = (int?)v["layer"] ?? 0;
            go.SetActiveSilently((bool?)v["active"] ?? true);
            var t = go.transform;
            if (parent != null)
            {
                t.parentT = parent;
                parent.children.Add(t);
            }
            if (v["position"] != null) t.localPos = (Vector3)Convert(v["position"], typeof(Vector3), go);
            if (v["rotation"] != null) t.localRot = Quaternion.Euler((Vector3)Convert(v["rotation"], typeof(Vector3), go));
            if (v["scale"] != null) t.localScl = (Vector3)Convert(v["scale"], typeof(Vector3), go);
            if (v["size"] != null) ((RectTransform)t).sizeDelta = (Vector2)(Vector3)Convert(v["size"], typeof(Vector3), go);
            foreach (JObject c in v["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                var comp = go.GetComponent(type) != null && type == typeof(Transform) ? go.transform : go.AddComponent(type);
                fill.Add(() => Fill(comp, c));
            }
            foreach (JObject child in v["children"] ?? new JArray()) Make(child, t, fill);
            return go;
        }

        static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                if (t != null) return t;
            }
            throw new ArgumentException("No component type " + name);
        }

        static void Fill(Component comp, JObject values)
        {
            foreach (var p in values.Properties())
            {
                if (p.Name == "type") continue;
                if (p.Name == "onClick" && comp is Button)
                {
                    var b = (Button)comp;
                    b.targets = p.Value.Select(x => (GameObject)Convert(x["target"], typeof(GameObject), comp.gameObject)).ToArray();
                    b.methods = p.Value.Select(x => (string)x["method"]).ToArray();
                    continue;
                }
                Set(comp, p.Name, p.Value);
            }
        }

        static void Set(object target, string member, JToken value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                var f = t.GetField(member, flags);
                if (f != null)
                {
                    f.SetValue(target, Convert(value, f.FieldType, ((Component)target).gameObject));
                    return;
                }
                var p = t.GetProperty(member, flags);
                if (p != null && p.CanWrite)
                {
                    p.SetValue(target, Convert(value, p.PropertyType, ((Component)target).gameObject));
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + member);
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.root.gameObject;
        }

        static object Convert(JToken v, Type type, GameObject self)
        {
            if (v.Type == JTokenType.Null) return null;
            if (type.IsEnum) return Enum.Parse(type, (string)v);
            if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color))
            {
                var f = v.Select(x => (float)x).ToArray();
                if (type == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
                var vec = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)vec : vec;
            }
            if (type == typeof(Material)) return new Material { color = (Color)Convert(v, typeof(Color), self) };
            if (type.IsArray)
            {
                var e = type.GetElementType();
                var items = v.Select(x => Convert(x, e, self)).ToArray();
                var a = Array.CreateInstance(e, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var s = (string)v;
                if (!s.StartsWith("#")) return Resources.Load(s, type);
                var t = s == "#" ? Root(self).transform : Root(self).transform.Find(s.Substring(1));
                if (type == typeof(GameObject)) return t.gameObject;
                return typeof(Component).IsAssignableFrom(type) ? t.GetComponent(type) : null;
            }
            return v.ToObject(type);
        }
    }
}
