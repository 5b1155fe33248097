// Stand-in for Unity's asset handling (UnityEngine): Instantiate copies, Resources, prefab JSON files; plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static bool NonSer(FieldInfo f) => f.IsDefined(typeof(NonSerializedAttribute), false);
        internal static bool Ser(Type t) => t.IsDefined(typeof(SerializableAttribute), false);
        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) { var o = original.ShallowCopy(); o.name = original.name + "(Clone)"; return o; }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            bool asset = Engine.assetMode; Engine.assetMode = false; Engine.hold++;
            try
            {
                root = CopyTree(src, map);
                foreach (var kv in map.ToArray()) if (kv.Key is Component c) CopyFields(c, kv.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null) root.tr.SetParent(parent, false);
                if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot ?? Quaternion.identity; }
            }
            finally { Engine.hold--; Engine.assetMode = asset; }
            if (Engine.hold == 0) Engine.RefreshTree(root);
            return original is GameObject ? root : (Object)map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.self = src.self;
            if (src.tr is RectTransform) g.AddComponent<RectTransform>();
            map[src] = g; map[src.tr] = g.tr;
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g; g.comps.Add(n); Engine.Added(n); map[c] = n;
            }
            foreach (var k in src.tr.kids)
            {
                var kg = CopyTree(k.gameObject, map);
                kg.tr.parentT = g.tr; g.tr.kids.Add(kg.tr);
            }
            return g;
        }
        // Game scripts: serialized fields only (public or [SerializeField], not [NonSerialized]); engine and
        // plugin types: every field not marked [NonSerialized].
        internal static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var k = from.GetType(); k != null && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BF))
                    if (Copied(f)) f.SetValue(to, CloneValue(f.GetValue(from), map, 0));
        }
        static bool Copied(FieldInfo f)
        {
            if (f.IsStatic || NonSer(f) || f.IsLiteral) return false;
            if (f.DeclaringType.Assembly == engine) return true;
            return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType);
        }
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Nested collections pass this check: an array whose elements are arrays, or a list of
            // lists. Such fields are therefore copied on Instantiate here, while Unity's
            // serializer skips jagged arrays and nested lists.
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return Ser(t) || t.Assembly == engine;
            return t.IsClass && Ser(t) && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
        }
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            // A null field stays null in the copy. Unity's serializer has no null for fields of
            // serializable classes, so after Unity's Instantiate such a field holds a new default
            // instance.
            if (v == null) return null;
            if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            var t = v.GetType();
            // Past depth 12 a value is returned as it is, so the copy shares it with the original.
            // Unity instead stops serializing at a depth limit of 10 and logs a warning.
            if (t.IsValueType || v is string || v is Type || v is Delegate || v is MemberInfo || depth > 12) return v;
            if (v is Array a)
            {
                if (a.Rank != 1) return a.Clone();
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(CloneValue(x, map, depth + 1));
                return nl;
            }
            if (v is IDictionary d && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) nd[CloneValue(e.Key, map, depth + 1)] = CloneValue(e.Value, map, depth + 1);
                return nd;
            }
            // The copy is made from the value's runtime type, so a derived instance held in a
            // base-typed field stays derived. Without SerializeReference, Unity stores only the
            // declared field type.
            if (Ser(t) && !(v is IEnumerable))
            {
                var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                for (var k = t; k != null && k != typeof(object); k = k.BaseType)
                    foreach (var f in k.GetFields(BF)) if (Copied(f)) f.SetValue(n, CloneValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; } = "";
    }

    // Files under EngineHost.ResourcesPath: <path>.json (ScriptableObject), .prefab (GameObject asset),
    // .png (Sprite/Texture2D), .wav/.mp3/.ogg (AudioClip), .txt/.bytes/.json (TextAsset). Cached per path and kind.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string[] exts =
                typeof(ScriptableObject).IsAssignableFrom(type) ? new[] { ".json", ".asset" } :
                type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? new[] { ".prefab" } :
                typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite) ? new[] { ".png", ".jpg" } :
                type == typeof(AudioClip) ? new[] { ".wav", ".mp3", ".ogg" } :
                type == typeof(TextAsset) ? new[] { ".txt", ".json", ".bytes" } :
                new[] { ".prefab", ".png", ".jpg", ".wav", ".mp3", ".ogg", ".txt", ".json", ".bytes" };
            foreach (var ext in exts)
            {
                var file = FindFile(path + ext);
                if (file == null) continue;
                var kind = typeof(ScriptableObject).IsAssignableFrom(type) ? type.FullName : type == typeof(Texture2D) || type == typeof(Texture) ? "tex" : ext;
                var key = path + "|" + kind;
                if (!cache.TryGetValue(key, out var o) || o == null) cache[key] = o = Make(file, path, ext, type);
                return typeof(Component).IsAssignableFrom(type) ? (o as GameObject)?.GetComponent(type) : o;
            }
            return null;
        }
        static Object Make(string file, string path, string ext, Type type)
        {
            switch (ext)
            {
                case ".prefab": return PrefabLoader.LoadAsset(File.ReadAllText(file), path);
                case ".png": case ".jpg":
                    var tex = Texture2D.FromFile(file, path);
                    // An untyped or Sprite request for an image gives a Sprite here. Unity's
                    // untyped Resources.Load gives the image's main asset, a Texture2D, and needs
                    // Load<Sprite> to get the sprite.
                    return type == typeof(Texture2D) || type == typeof(Texture) ? tex : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f), path);
                // The audio file is never read: the clip gets only its name, unlike a clip Unity
                // loads from Resources with its sample data.
                case ".wav": case ".mp3": case ".ogg": return new AudioClip { name = path };
                default:
                    if (typeof(ScriptableObject).IsAssignableFrom(type))
                    {
                        var so = ScriptableObject.CreateInstance(type);
                        JsonConvert.PopulateObject(File.ReadAllText(file), so, UnitySerialization.Settings);
                        so.name = Path.GetFileName(path);
                        return so;
                    }
                    // Every remaining kind, .bytes included, is read with File.ReadAllText. This
                    // TextAsset exposes only text, while Unity's also has a bytes member.
                    return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
        }
        // Exact path first, then a case-insensitive walk (the real engine ignores case).
        internal static string FindFile(string rel)
        {
            var full = Path.Combine(EngineHost.ResourcesPath, rel);
            if (File.Exists(full)) return full;
            var dir = EngineHost.ResourcesPath;
            var parts = rel.Split('/', '\\');
            for (int i = 0; i < parts.Length && dir != null; i++)
            {
                if (!Directory.Exists(dir)) return null;
                var entries = i == parts.Length - 1 ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
                dir = entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase));
            }
            return dir;
        }
    }

    // Newtonsoft settings that read fields the way the engine serializes them.
    internal static class UnitySerialization
    {
        sealed class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                var list = new List<MemberInfo>();
                for (var k = t; k != null && k != typeof(object) && k != typeof(Object); k = k.BaseType)
                    foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!Cloner.NonSer(f) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !list.Any(m => m.Name == f.Name)) list.Add(f);
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                var p = base.CreateProperty(member, ms); p.Readable = p.Writable = true; return p;
            }
        }
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(), ObjectCreationHandling = ObjectCreationHandling.Replace, MissingMemberHandling = MissingMemberHandling.Ignore
        };
    }

    // Prefab JSON (see the shared contract): a tree of objects with components whose keys set fields.
    internal static class PrefabLoader
    {
        internal sealed class Ctx { public GameObject root; public string file; }
        internal static GameObject LoadAsset(string json, string path)
        {
            bool old = Engine.assetMode; Engine.assetMode = true; Engine.hold++;
            try
            {
                var ctx = new Ctx { file = path };
                var todo = new List<(Component, JObject)>();
                ctx.root = Build(JObject.Parse(json), null, todo);
                foreach (var (c, jo) in todo)
                    foreach (var p in jo.Properties())
                        if (p.Name != "type") Apply(c, p.Name, p.Value, ctx);
                return ctx.root;
            }
            finally { Engine.hold--; Engine.assetMode = old; }
        }
        static GameObject Build(JObject j, Transform parent, List<(Component, JObject)> todo)
        {
            var g = new GameObject((string)j["name"] ?? "GameObject");
            if (j["tag"] != null) g.tag = (string)j["tag"];
            if (j["layer"] != null) g.layer = (int)j["layer"];
            if (j["active"] != null) g.self = (bool)j["active"];
            if (parent != null) { g.tr.parentT = parent; parent.kids.Add(g.tr); }
            foreach (JObject c in (JArray)j["components"] ?? new JArray())
            {
                var tn = (string)c["type"];
                var t = Engine.TypeByName(tn, typeof(Component));
                if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new InvalidDataException($"Prefab '{g.name}': unknown component type '{tn}'");
                todo.Add((g.AddComponent(t), c));
            }
            if (j["position"] != null) g.tr.lp = (Vector3)Convert(j["position"], typeof(Vector3), null);
            if (j["scale"] != null) g.tr.ls = (Vector3)Convert(j["scale"], typeof(Vector3), null);
            if (j["rotation"] != null) g.tr.le = new Vector3(0, 0, (float)j["rotation"]);
            foreach (JObject k in (JArray)j["children"] ?? new JArray()) Build(k, g.tr, todo);
            return g;
        }
        internal static void Apply(object target, string member, JToken value, Ctx ctx)
        {
            var m = Engine.Member(target.GetType(), member) ?? throw new InvalidDataException($"Prefab '{ctx?.file}': {target.GetType().Name} has no member '{member}'");
            Engine.SetMember(target, m, Convert(value, Engine.MemberType(m), ctx));
        }
        static GameObject Resolve(string path, Ctx ctx)
        {
            if (ctx?.root == null) return GameObject.Find(path);
            return path == "." || path == "" ? ctx.root : ctx.root.tr.Find(path)?.gameObject;
        }
        static Type ResourceType(Type t) => t == typeof(object) ? typeof(Object) : t;
        internal static object Convert(JToken tok, Type t, Ctx ctx)
        {
            if (tok == null || tok.Type == JTokenType.Null) return Engine.Default(t);
            if (tok is JObject o)
            {
                if (o["ref"] != null)
                {
                    var g = Resolve((string)o["ref"], ctx) ?? throw new InvalidDataException($"Prefab '{ctx?.file}': no object at '{o["ref"]}'");
                    if (o["component"] != null)
                    {
                        var cn = (string)o["component"]; var ct = Engine.TypeByName(cn, typeof(Component));
                        return g.GetComponent(cn) ?? (ct == null ? null : g.GetComponent(ct)) ?? throw new InvalidDataException($"Prefab '{ctx?.file}': no {cn} on '{o["ref"]}'");
                    }
                    if (t == typeof(GameObject) || t == typeof(Object) || t == typeof(object)) return g;
                    return g.GetComponent(t);
                }
                if (o["resource"] != null) return Resources.Load((string)o["resource"], ResourceType(t));
                if (typeof(Object).IsAssignableFrom(t) || t.IsPrimitive) return tok.ToObject(t);
                var inst = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
                foreach (var p in o.Properties()) Apply(inst, p.Name, p.Value, ctx);
                return inst;
            }
            if (tok is JArray a)
            {
                float F(int i) => i < a.Count ? (float)a[i] : 0;
                if (t == typeof(Vector2)) return new Vector2(F(0), F(1));
                if (t == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
                if (t == typeof(Vector4)) return new Vector4(F(0), F(1), F(2), F(3));
                if (t == typeof(Color)) return new Color(F(0), F(1), F(2), a.Count > 3 ? F(3) : 1);
                if (t == typeof(Quaternion)) return a.Count == 4 ? new Quaternion(F(0), F(1), F(2), F(3)) : Quaternion.Euler(F(0), F(1), F(2));
                if (t == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
                if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
                {
                    var ev = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                    foreach (JObject call in a)
                    {
                        var path = (string)call["target"] ?? ".";
                        var cname = (string)call["component"];
                        var arg = call["arg"] == null ? null : ((JValue)call["arg"]).Value;
                        var g = Resolve(path, ctx);
                        Object target = g == null ? null : cname == null ? g : (Object)g.GetComponent(cname);
                        ev.AddPersistent(target, target == null ? path : null, cname, (string)call["method"], arg);
                    }
                    return ev;
                }
                var et = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : typeof(object);
                var items = a.Select(x => Convert(x, et, ctx)).ToArray();
                if (t.IsArray) { var arr = Array.CreateInstance(et, items.Length); Array.Copy(items, arr, items.Length); return arr; }
                var list = (IList)Activator.CreateInstance(t); foreach (var x in items) list.Add(x); return list;
            }
            if (t.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(t, (string)tok, true) : Enum.ToObject(t, (long)tok);
            if (t == typeof(Type)) return Engine.TypeByName((string)tok) ?? throw new InvalidDataException("Unknown type " + tok);
            if (t == typeof(object)) return ((JValue)tok).Value;
            return tok.ToObject(t);
        }
    }
}
