// Stand-in for Unity's engine core (UnityEngine): Object, GameObject, components, transforms; plain, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model in plain C#: objects, game objects with component lists,
    /// enable and disable messages handed to Engine, and a transform tree. Transforms keep only the
    /// z rotation and compose positions and scales through parents, unlike Unity's full 3D
    /// transforms. SendMessageOptions has only RequireReceiver here, while Unity also has
    /// DontRequireReceiver, so any SendMessage that finds no receiver logs an error.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;
        [NonSerialized] internal bool destroyed, pendingDestroy;
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => id;
        static bool Dead(Object o) => o is null || o.destroyed;
        // Unity-style: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) => !(a == b);
        internal Object ShallowCopy() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.pendingDestroy = false; return c; }

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object[] FindObjectsOfType(Type t) => t == typeof(GameObject)
            ? Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray()
            : Engine.components.Where(c => !c.destroyed && t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool self = true, asset, keep;
        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name; asset = Engine.assetMode;
            tr = new Transform(); tr.go = this; comps.Add(tr);
            if (!asset) Engine.objects.Add(this);
        }
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when a tag is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value) { if (self == value) return; self = value; Engine.RefreshTree(this); }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == typeof(Transform)) return tr;
            if (t == typeof(RectTransform)) return tr as RectTransform ?? ToRect();
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this; comps.Add(c); Engine.Added(c);
            return c;
        }
        RectTransform ToRect()
        {
            var r = new RectTransform { go = this, lp = tr.lp, le = tr.le, ls = tr.ls, parentT = tr.parentT };
            r.kids.AddRange(tr.kids); foreach (var k in r.kids) k.parentT = r;
            if (tr.parentT != null) tr.parentT.kids[tr.parentT.kids.IndexOf(tr)] = r;
            comps[comps.IndexOf(tr)] = r; tr.destroyed = true; tr = r;
            return r;
        }
        public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
        public void SendMessage(string methodName) => SendMessage(methodName, Engine.NoArg, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;   // as in Unity: inactive objects get no messages
            bool any = false;
            foreach (var c in comps.ToArray()) if (!c.destroyed) any |= Engine.Call(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver! ({name})");
        }
        // A name, or a path such as "Parent/Child"; active objects only.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            var parts = name.TrimStart('/').Split('/'); bool rooted = name.StartsWith("/");
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || g.name != parts[^1] || !g.activeInHierarchy) continue;
                var t = g.tr; bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentT; ok = t != null && t.gameObject.name == parts[i]; }
                if (ok && (!rooted || t.parentT == null)) return g;
            }
            return null;
        }
        /// <summary>
        /// An undefined tag gives an empty array in this stub, where Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, live, started;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        public bool enabled { get => m_enabled; set { if (m_enabled == value) return; m_enabled = value; Engine.UpdateState(this); } }
        public bool isActiveAndEnabled => m_enabled && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.AddTimer(this, methodName, time);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = ""; Engine.Call(so, "Awake"); Engine.Call(so, "OnEnable");
            return so;
        }
    }

    // Only the z rotation matters; positions and scales compose through parents (2D).
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
        internal Vector3 lp, le, ls = Vector3.one;
        internal Transform() { }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        float WorldZ => (parentT?.WorldZ ?? 0) + le.z;
        /// <summary>
        /// The x and y angles come back as the local values with no parent rotation applied, unlike
        /// Unity, where all three angles are world angles.
        /// </summary>
        public Vector3 eulerAngles { get => new Vector3(le.x, le.y, Mathf.Repeat(WorldZ, 360)); set => le = new Vector3(value.x, value.y, value.z - (parentT?.WorldZ ?? 0)); }
        public Quaternion rotation { get => Quaternion.Euler(eulerAngles); set => eulerAngles = value.eulerAngles; }
        public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Vector3 position { get => parentT == null ? lp : parentT.TransformPoint(lp); set => lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
        static Vector3 Rot(float deg, Vector3 v)
        {
            if (deg == 0) return v;
            double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        public Vector3 TransformPoint(Vector3 p) => position + Rot(WorldZ, Vector3.Scale(lossyScale, p));
        public Vector3 InverseTransformPoint(Vector3 w) { var s = lossyScale; var v = Rot(-WorldZ, w - position); return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z)); }
        public Vector3 TransformDirection(Vector3 d) => Rot(WorldZ, d);
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Rotate(Vector3 eulers) => le += eulers;
        public void Rotate(float x, float y, float z) => le += new Vector3(x, y, z);
        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            for (var t = p; t != null; t = t.parentT) if (t == this) return;
            Vector3 wp = position, ws = lossyScale; float wz = WorldZ;
            parentT?.kids.Remove(this);
            parentT = p; p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp; le.z = wz - (p?.WorldZ ?? 0);
                var ps = p?.lossyScale ?? Vector3.one; ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Engine.RefreshTree(go);
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                if (part == "" || part == ".") continue;
                if (part == "..") { t = t.parentT; if (t == null) return null; continue; }
                t = t.kids.FirstOrDefault(k => k.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }

    // Yield instructions and coroutine handle.
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator it;
        internal bool done; internal int kind, frame; internal Coroutine child;
    }
}
