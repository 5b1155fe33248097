// Stand-in for Unity's player loop (UnityEngine): host API, lifecycle messages, frame loop, Time, Application, Debug; plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a fixed-step imitation of Unity's player loop: EngineHost lets a host register and
    /// load scenes, step frames, reset all state and read or set members by name, while Engine
    /// keeps the object, component, timer and coroutine lists and sends lifecycle messages by
    /// reflection. Each Frame advances time by a fixed 1/60 second scaled by Time.timeScale, then
    /// runs FixedUpdate and physics steps, Start, Update, LateUpdate, Invoke timers, coroutines and
    /// animators. It then flushes pending destroys and any queued scene load. Exceptions from game
    /// code are caught, logged and kept in EngineHost.Errors rather than stopping the frame.
    /// </summary>
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        public static event Action OnReset;
        public static void Reset()
        {
            Engine.hold = 0; Engine.assetMode = false;
            foreach (var g in Engine.objects.Where(o => !o.destroyed && o.tr.parentT == null).ToArray()) Engine.DestroyNow(g);
            Engine.objects.Clear(); Engine.components.Clear(); Engine.timers.Clear(); Engine.coroutines.Clear();
            Engine.pending.Clear(); Engine.pendingScene = null; Engine.acc = 0;
            Resources.cache.Clear(); Physics2D.ClearState();
            Time.Reset(); Application.loadedLevelName = ""; Application.OpenedUrls.Clear();
            Application.internetReachability = NetworkReachability.NotReachable;
            Advertisements.Advertisement.ResetState();
            Errors.Clear();
            OnReset?.Invoke();
        }
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static void Frame() => Engine.Frame();
        public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n; i++) Engine.Frame(); }
        public static IEnumerable<GameObject> Roots => Engine.objects.Where(g => !g.destroyed && g.tr.parentT == null).ToArray();
        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static bool LogToStdout { get; set; }
        public static void Seed(int seed) => Random.InitState(seed);
        // Exceptions thrown by game code inside messages, events, coroutines (also logged, as Unity does).
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static void Set(object target, string member, object value)
        {
            var m = Engine.Member(target.GetType(), member) ?? throw new MissingMemberException(target.GetType().Name, member);
            Engine.SetMember(target, m, Engine.Coerce(value, Engine.MemberType(m)));
        }
        public static object Get(object target, string member)
        {
            var m = Engine.Member(target.GetType(), member) ?? throw new MissingMemberException(target.GetType().Name, member);
            return m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
        }
    }

    internal sealed class Timer { public MonoBehaviour owner; public string method; public double due; public long seq; }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pending = new List<Object>();
        internal static readonly object NoArg = new object();
        internal static bool assetMode, inFrame, inEndOfFrame;
        internal static int hold;   // > 0 while a scene is built or a copy is made: no messages yet
        internal static string pendingScene;
        internal static double acc;
        static long seq;
        const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var k in g.tr.kids.ToArray()) foreach (var d in Subtree(k.gameObject)) yield return d;
        }

        // ---- lifecycle ----
        internal static void Added(Component c) { if (c.go.asset) return; components.Add(c); if (hold == 0) UpdateState(c); }
        internal static void RefreshTree(GameObject g)
        {
            if (hold > 0 || g == null || g.asset || g.destroyed) return;
            foreach (var o in Subtree(g).ToArray()) foreach (var c in o.comps.ToArray()) UpdateState(c);
        }
        internal static void UpdateState(Component c)
        {
            var g = c.go;
            if (hold > 0 || g == null || g.asset || c.destroyed || g.destroyed) return;
            if (!g.activeInHierarchy)
            {
                KillCoroutines(c);
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                return;
            }
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); if (c.destroyed || !g.activeInHierarchy) return; }
            bool en = !(c is Behaviour b) || b.enabled;
            if (en && !c.live) { c.live = true; Call(c, "OnEnable"); }
            else if (!en && c.live) { c.live = false; Call(c, "OnDisable"); }
        }
        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            if (!o.pendingDestroy) { o.pendingDestroy = true; pending.Add(o); }
        }
        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                var all = Subtree(go).ToArray();
                foreach (var g in all) foreach (var c in g.comps.ToArray()) { KillCoroutines(c); if (c.live && !c.destroyed) { c.live = false; Call(c, "OnDisable"); } }
                foreach (var g in all) foreach (var c in g.comps.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                go.tr.parentT?.kids.Remove(go.tr); go.tr.parentT = null;
                foreach (var g in all) { foreach (var c in g.comps) c.destroyed = true; g.destroyed = true; }
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
            else if (o is Component c)
            {
                KillCoroutines(c);
                if (c.live) { c.live = false; Call(c, "OnDisable"); }
                if (c.awoken) Call(c, "OnDestroy");
                c.go?.comps.Remove(c); c.destroyed = true;
            }
            else o.destroyed = true;
        }
        internal static void FlushDestroys()
        {
            while (pending.Count > 0) { var list = pending.ToArray(); pending.Clear(); foreach (var o in list) DestroyNow(o); }
            Compact();
        }
        internal static void Compact()
        {
            objects.RemoveAll(g => g.destroyed); components.RemoveAll(c => c.destroyed);
            timers.RemoveAll(t => t.owner.destroyed);
            coroutines.RemoveAll(c => c.done);
        }
        internal static void LoadScene(string name)
        {
            if (!EngineHost.scenes.TryGetValue(name, out var build)) throw new ArgumentException("No scene registered as '" + name + "'");
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null && !g.keep) DestroyNow(g);
            Compact(); Physics2D.ClearState();
            Application.loadedLevelName = name;
            int start = components.Count; hold++;
            try { build(); } finally { hold--; }
            int end = components.Count;
            for (int i = start; i < end; i++) UpdateState(components[i]);
            FlushDestroys();
        }

        // ---- frame ----
        internal static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++; Time.dt = EngineHost.FrameTime * Time.timeScale;
                Time.t += Time.dt; Time.ut += EngineHost.FrameTime;
                acc += Time.dt;
                float fdt = Time.fixedDeltaTime;
                while (fdt > 0 && acc >= fdt - 1e-6)
                {
                    acc -= fdt; var keep = Time.dt; Time.dt = fdt;
                    ForBehaviours(m => m.started, "FixedUpdate");
                    Physics2D.Step(fdt);
                    Time.dt = keep;
                }
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour m && !m.started && m.live && !m.destroyed && !m.pendingDestroy) { m.started = true; Call(m, "Start"); }
                ForBehaviours(m => m.started, "Update");
                ForBehaviours(m => m.started, "LateUpdate");
                RunTimers();
                RunCoroutines(false);
                foreach (var a in components.OfType<Animator>().ToArray()) a.Advance(Time.dt);
                inEndOfFrame = true;
                RunCoroutines(true);
                inEndOfFrame = false;
                FlushDestroys();
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
            }
            finally { inFrame = inEndOfFrame = false; }
        }
        static void ForBehaviours(Func<MonoBehaviour, bool> when, string msg)
        {
            foreach (var c in components.ToArray()) if (c is MonoBehaviour m && m.live && !m.destroyed && when(m)) Call(m, msg);
        }
        internal static void AddTimer(MonoBehaviour owner, string method, float time) =>
            timers.Add(new Timer { owner = owner, method = method, due = Time.t + Math.Max(0, time), seq = ++seq });
        static void RunTimers()
        {
            for (int guard = 0; guard < 100000; guard++)
            {
                Timer best = null;
                foreach (var t in timers) if (t.due <= Time.t + 1e-9 && (best == null || t.due < best.due || (t.due == best.due && t.seq < best.seq))) best = t;
                if (best == null) return;
                timers.Remove(best);
                if (best.owner.destroyed) continue;
                if (!Call(best.owner, best.method)) Debug.LogError($"Trying to Invoke method: {best.owner.GetType().Name}.{best.method} couldn't be called.");
            }
        }

        // ---- coroutines: kind 0 next frame, 1 end of frame, 3 another routine ----
        internal static Coroutine StartCo(MonoBehaviour owner, IEnumerator it)
        {
            if (it == null) return null;
            if (owner.go == null || owner.destroyed || owner.go.asset || !owner.go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, it = it };
            coroutines.Add(co); Step(co);
            return co;
        }
        static void Step(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; return; }
            bool more;
            try { more = co.it.MoveNext(); } catch (Exception e) { Report(e); more = false; }
            if (!more) { co.done = true; return; }
            co.child = null;
            switch (co.it.Current)
            {
                case WaitForEndOfFrame _: co.kind = 1; co.frame = Time.frameCount + (inFrame && !inEndOfFrame ? 0 : 1); break;
                case Coroutine c: co.kind = 3; co.child = c; break;
                case IEnumerator e: co.kind = 3; co.child = StartCo(co.owner, e); break;
                default: co.kind = 0; co.frame = Time.frameCount; break;   // null, numbers, WWW (done at once)
            }
        }
        static bool Ready(Coroutine co, bool eof) => eof ? co.kind == 1 && Time.frameCount >= co.frame :
            co.kind == 0 ? Time.frameCount > co.frame :
            co.kind == 3 && (co.child == null || co.child.done);
        static void RunCoroutines(bool eof)
        {
            // Repeat so that a routine waiting on another that just finished resumes in the same phase.
            var stepped = new HashSet<Coroutine>();
            for (bool again = true; again;)
            {
                again = false;
                foreach (var co in coroutines.ToArray())
                    if (!co.done && !stepped.Contains(co) && Ready(co, eof)) { stepped.Add(co); Step(co); again = true; }
            }
            coroutines.RemoveAll(c => c.done);
        }
        internal static void KillCoroutines(Component c) { foreach (var co in coroutines) if (co.owner == (object)c) co.done = true; }

        // ---- reflection helpers ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> mcache = new Dictionary<(Type, string, bool), MethodInfo>();
        // A method by name on the type or its bases, any access, most derived first, with at most one parameter.
        internal static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            var key = (t, name, withArg);
            if (mcache.TryGetValue(key, out var m)) return m;
            for (var k = t; k != null && m == null; k = k.BaseType)
            {
                var ms = k.GetMethods(BF).Where(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1).ToArray();
                m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            return mcache[key] = m;
        }
        internal static bool Call(object target, string name) => Call(target, name, NoArg);
        internal static bool Call(object target, string name, object arg)
        {
            var m = FindMethod(target.GetType(), name, arg != NoArg);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg == NoArg ? Default(ps[0].ParameterType) : Coerce(arg, ps[0].ParameterType) });
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCo(mb, e);
            }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
            catch (Exception e) { Report(e); }
            return true;
        }
        internal static void Report(Exception e) { EngineHost.Errors.Add(e); Debug.LogException(e); }
        internal static object Default(Type t) => t.IsValueType && t != typeof(void) ? Activator.CreateInstance(t) : null;
        internal static MemberInfo Member(Type t, string name)
        {
            for (var k = t; k != null; k = k.BaseType)
            {
                var f = k.GetField(name, BF); if (f != null) return f;
                var p = k.GetProperty(name, BF); if (p != null && p.GetIndexParameters().Length == 0) return p;
            }
            return null;
        }
        internal static Type MemberType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        internal static void SetMember(object target, MemberInfo m, object value)
        {
            if (m is FieldInfo f) { f.SetValue(target, value); return; }
            var p = (PropertyInfo)m;
            if (p.CanWrite) p.SetValue(target, value);
            else (p.DeclaringType.GetField("<" + p.Name + ">k__BackingField", BF) ?? throw new MissingMemberException(p.DeclaringType.Name, p.Name + " (read-only)")).SetValue(target, value);
        }
        // Converts a host value to a member type: numbers, enums by name or number, Vector2<->Vector3, arrays and lists.
        internal static object Coerce(object v, Type t)
        {
            if (v == null) return Default(t);
            if (t.IsInstanceOfType(v)) return v;
            var u = Nullable.GetUnderlyingType(t); if (u != null) return Coerce(v, u);
            if (t.IsEnum) return v is string s ? Enum.Parse(t, s, true) : Enum.ToObject(t, Convert.ToInt64(v, CultureInfo.InvariantCulture));
            if (t == typeof(Vector3) && v is Vector2 v2) return (Vector3)v2;
            if (t == typeof(Vector2) && v is Vector3 v3) return (Vector2)v3;
            if (t == typeof(Type) && v is string tn) return TypeByName(tn) ?? throw new ArgumentException("Unknown type " + tn);
            if (v is Newtonsoft.Json.Linq.JToken tok) return PrefabLoader.Convert(tok, t, null);
            if (v is IEnumerable seqv && !(v is string))
            {
                if (t.IsArray)
                {
                    var items = seqv.Cast<object>().Select(x => Coerce(x, t.GetElementType())).ToArray();
                    var arr = Array.CreateInstance(t.GetElementType(), items.Length); Array.Copy(items, arr, items.Length); return arr;
                }
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(t); foreach (var x in seqv) list.Add(Coerce(x, t.GetGenericArguments()[0])); return list;
                }
            }
            if (v is IConvertible && (t.IsPrimitive || t == typeof(string) || t == typeof(decimal))) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
            throw new InvalidCastException($"Cannot convert {v.GetType().Name} to {t.Name}");
        }
        static readonly Dictionary<string, Type> tcache = new Dictionary<string, Type>();
        // A type by short or full name in any loaded assembly (engine, plugins, game).
        internal static Type TypeByName(string name, Type kind = null)
        {
            kind = kind ?? typeof(object);
            var key = name + "|" + kind.Name;
            if (tcache.TryGetValue(key, out var t) && t != null) return t;
            t = Type.GetType(name);
            if (t != null && !kind.IsAssignableFrom(t)) t = null;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (t != null) break;
                Type[] ts; try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                ts = ts.Where(kind.IsAssignableFrom).ToArray();
                t = ts.FirstOrDefault(x => x.FullName == name) ?? ts.FirstOrDefault(x => x.Name == name && !x.IsNested) ?? ts.FirstOrDefault(x => x.Name == name);
            }
            return tcache[key] = t;
        }
    }

    public static class Time
    {
        internal static double t, ut;
        internal static float dt, scale = 1;
        public static float time => (float)t;
        /// <summary>
        /// This is always 1/60 second times timeScale each frame, or fixedDeltaTime inside
        /// FixedUpdate. It is not the measured frame time that Unity gives.
        /// </summary>
        public static float deltaTime => dt;
        /// <summary>
        /// This advances by a fixed 1/60 second each frame and stays still between frames, unlike
        /// Unity, which reports real elapsed time.
        /// </summary>
        public static float realtimeSinceStartup => (float)ut;
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = Math.Max(0, value); }
        internal static void Reset() { t = ut = 0; dt = 0; scale = 1; frameCount = 0; fixedDeltaTime = 0.02f; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        // The load happens at the end of the current (or next) frame.
        public static void LoadLevel(string name) => Engine.pendingScene = name;
        public static List<string> OpenedUrls { get; } = new List<string>();
        /// <summary>
        /// Only records the URL and prints it; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) { OpenedUrls.Add(url); Console.Out.WriteLine("OpenURL: " + url); }
        /// <summary>
        /// Settable and NotReachable unless set, where Unity's property is read-only and reports
        /// the device's real network state.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.NotReachable;
        /// <summary>
        /// The frame loop here does not use this; frames always advance by 1/60 second, unlike
        /// Unity, which paces frames by it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Settable and fixed to a folder under the user profile, where Unity's is read-only and
        /// chosen per platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".puzzle-game-data");
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, which reports the current screen or window.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
    }

    public static class Debug
    {
        /// <summary>
        /// Output goes to standard error, or to standard output when LogToStdout is set, instead of
        /// a Unity log. Warnings and errors are marked only by a text prefix.
        /// </summary>
        static void W(string s) { if (EngineHost.LogToStdout) Console.Out.WriteLine(s); else Console.Error.WriteLine(s); }
        static string S(object m) => m?.ToString() ?? "Null";
        public static void Log(object message) => W(S(message));
        public static void LogWarning(object message) => W("Warning: " + S(message));
        public static void LogError(object message) => W("Error: " + S(message));
        public static void LogException(Exception e) => W("Exception: " + e);
        /// <summary>
        /// Empty body: nothing is drawn, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
