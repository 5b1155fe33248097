// Stand-in for Unity's engine core (UnityEngine): Object, GameObject, components, transforms; plain, no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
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
        public static implicit operator bool(Object o) => !Dead(o);
        internal Object ShallowCopy() { var c = (Object)MemberwiseClone(); c.id = ++nextId; c.pendingDestroy = false; return c; }

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Instantiate(original, position, rotation, parent);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, null, null, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type t) => FindObjectsOfType(t).FirstOrDefault();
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
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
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
        public Component[] GetComponents(Type type) => comps.Where(type.IsInstanceOfType).ToArray();
        IEnumerable<GameObject> Tree(bool inactive) => Engine.Subtree(this).Where(g => inactive || g.activeInHierarchy);
        public T GetComponentInChildren<T>(bool includeInactive = false) { foreach (var g in Tree(includeInactive)) foreach (var c in g.comps) if (c is T t) return t; return default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();
        public T GetComponentInParent<T>() { for (var t = tr; t != null; t = t.parentT) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default; }
        public void SendMessage(string methodName) => SendMessage(methodName, Engine.NoArg, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, Engine.NoArg, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;   // as in Unity: inactive objects get no messages
            bool any = false;
            foreach (var c in comps.ToArray()) if (!c.destroyed) any |= Engine.Call(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver! ({name})");
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var g in Engine.Subtree(this).ToArray()) g.SendMessage(methodName, value ?? Engine.NoArg, SendMessageOptions.DontRequireReceiver);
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
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken, live, started;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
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
        public void CancelInvoke() => Engine.timers.RemoveAll(t => t.owner == this);
        public void CancelInvoke(string methodName) => Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
        public bool IsInvoking() => Engine.timers.Any(t => t.owner == this);
        public bool IsInvoking(string methodName) => Engine.timers.Any(t => t.owner == this && t.method == methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, Engine.NoArg);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, value != Engine.NoArg);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var ps = m.GetParameters();
            var it = (IEnumerator)m.Invoke(this, ps.Length == 0 ? null : new[] { value == Engine.NoArg ? null : Engine.Coerce(value, ps[0].ParameterType) });
            return Engine.StartCo(this, it, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in Engine.coroutines) if (c.owner == this && c.it == routine) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopCoroutine(string methodName) { foreach (var c in Engine.coroutines) if (c.owner == this && c.method == methodName) c.done = true; }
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
        public Vector3 up { get => Rot(WorldZ, Vector3.up); set => eulerAngles = new Vector3(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); }
        public Vector3 right { get => Rot(WorldZ, Vector3.right); set => eulerAngles = new Vector3(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg); }
        public Vector3 forward => Vector3.forward;
        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers) => le += eulers;
        public void Rotate(Vector3 eulers, Space relativeTo) => le += eulers;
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
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public class PropertyAttribute : Attribute { }
    public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
    public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    // Yield instructions and coroutine handle.
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator it; internal string method;
        internal bool done; internal int kind, frame; internal double until; internal Coroutine child;
    }
}
