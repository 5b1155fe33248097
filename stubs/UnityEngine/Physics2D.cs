// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned boxes, gravity, push-out, contact and trigger messages; plain.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        // Force: velocity changes by F / m over one physics step.
        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);
        public void AddForce(Vector2 force, ForceMode2D mode) { if (mass > 0) velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1); }
        internal bool Dynamic => !isKinematic && simulated;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        internal virtual Vector2 LocalSize => Vector2.one;
        internal virtual Vector2 LocalCenter => offset;
        // An axis-aligned box from the collider's size and offset, placed by position and scale (rotation ignored).
        public Bounds bounds
        {
            get
            {
                var t = transform; var s = t.lossyScale; var c = t.TransformPoint(LocalCenter); var sz = LocalSize;
                return new Bounds(new Vector3(c.x, c.y, 0), new Vector3(Math.Abs(sz.x * s.x), Math.Abs(sz.y * s.y), 0));
            }
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 LocalSize => size;
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The circle is treated as its square bounding box for contacts, push-out and queries,
        /// whereas Unity uses the true circle.
        /// </summary>
        internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2);
    }
    // Taken as the bounding box of its points; without points a 1 x 1 box (or `size` when set).
    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector2 LocalSize => points == null || points.Length == 0 ? size : new Vector2(points.Max(p => p.x) - points.Min(p => p.x), points.Max(p => p.y) - points.Min(p => p.y));
        internal override Vector2 LocalCenter => points == null || points.Length == 0 ? offset
            : offset + new Vector2((points.Max(p => p.x) + points.Min(p => p.x)) / 2, (points.Max(p => p.y) + points.Min(p => p.y)) / 2);
    }

    public class Collision2D
    {
        public GameObject gameObject => collider?.gameObject;
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }
    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;
        public static float friction { get; set; } = 0.4f;
        static float Slow(float v, float by) => Math.Sign(v) * Math.Max(0, Math.Abs(v) - by);
        public const int AllLayers = -1;
        const float Touch = 0.01f;   // solid boxes this close count as touching
        static readonly HashSet<(Collider2D, Collider2D)> solid = new HashSet<(Collider2D, Collider2D)>(), triggers = new HashSet<(Collider2D, Collider2D)>();
        internal static void ClearState() { solid.Clear(); triggers.Clear(); }

        internal static Rigidbody2D BodyOf(Collider2D c)
        {
            for (var t = c.transform; t != null; t = t.parentT) { var b = t.gameObject.GetComponent<Rigidbody2D>(); if (b != null) return b; }
            return null;
        }
        static bool Live(Component c) => !c.destroyed && c.go != null && !c.go.asset && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        static List<Collider2D> Active() => Engine.components.OfType<Collider2D>().Where(Live).ToList();
        static (float, float) Overlap(Bounds a, Bounds b) =>
            (Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x), Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y));
        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        internal static void Step(float dt)
        {
            var bodies = Engine.components.OfType<Rigidbody2D>().Where(b => Live(b) && b.simulated).ToList();
            foreach (var b in bodies)
            {
                if (!b.isKinematic) { b.velocity += gravity * b.gravityScale * dt; if (b.drag > 0) b.velocity *= 1 / (1 + dt * b.drag); }
                if (b.velocity != Vector2.zero) b.transform.position += (Vector3)(b.velocity * dt);
                if (b.angularVelocity != 0 && !b.freezeRotation) b.transform.Rotate(0, 0, b.angularVelocity * dt);
            }
            var cols = Active();
            var body = cols.ToDictionary(c => c, BodyOf);
            // Push dynamic bodies out of other solid colliders along the shorter axis, lowest bodies first so stacks settle.
            var dyn = bodies.Where(b => b.Dynamic).Select(b => (b, mine: cols.Where(c => !c.isTrigger && body[c] == b).ToList())).Where(x => x.mine.Count > 0)
                .OrderBy(x => x.mine.Min(c => c.bounds.min.y)).ToList();
            // A dynamic body above (later in that order) moves itself out when its turn comes; lower ones count as fixed.
            var rank = new Dictionary<Rigidbody2D, int>(); for (int i = 0; i < dyn.Count; i++) rank[dyn[i].b] = i;
            for (int iter = 0; iter < 2; iter++)
                foreach (var (b, mine) in dyn)
                    foreach (var c in mine)
                        foreach (var o in cols)
                        {
                            if (o.isTrigger || body[o] == b || (body[o] != null && rank.TryGetValue(body[o], out var r) && r > rank[b])) continue;
                            Bounds A = c.bounds, B = o.bounds; var (ox, oy) = Overlap(A, B);
                            if (ox <= 0 || oy <= 0) continue;
                            var v = b.velocity;
                            // Speed lost along the push axis slows the other axis by friction (Coulomb, default 0.4).
                            if (ox < oy) { float d = A.center.x >= B.center.x ? 1 : -1; b.transform.position += new Vector3(d * ox, 0, 0); if (v.x * d < 0) { v.y = Slow(v.y, friction * Math.Abs(v.x)); v.x = 0; } }
                            else { float d = A.center.y >= B.center.y ? 1 : -1; b.transform.position += new Vector3(0, d * oy, 0); if (v.y * d < 0) { v.x = Slow(v.x, friction * Math.Abs(v.y)); v.y = 0; }
                                // A body resting with its centre past the edge of what holds it tips over that edge.
                                if (d > 0 && (A.center.x < B.min.x || A.center.x > B.max.x)) v.x += Math.Sign(A.center.x - B.center.x) * Math.Abs(gravity.y) * b.gravityScale * dt; }
                            b.velocity = v;
                        }
            // Contacts: solid pairs touching (one dynamic body), trigger pairs overlapping (one body anywhere).
            var nowSolid = new HashSet<(Collider2D, Collider2D)>(); var nowTrig = new HashSet<(Collider2D, Collider2D)>();
            var bounds = cols.ToDictionary(c => c, c => c.bounds);
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], c = cols[j]; Rigidbody2D ba = body[a], bc = body[c];
                    if (ba != null && ba == bc) continue;
                    var (ox, oy) = Overlap(bounds[a], bounds[c]);
                    if (a.isTrigger || c.isTrigger) { if ((ba != null || bc != null) && ox > 0 && oy > 0) nowTrig.Add(Key(a, c)); }
                    else if (((ba?.Dynamic ?? false) || (bc?.Dynamic ?? false)) && ox >= -Touch && oy >= -Touch) nowSolid.Add(Key(a, c));
                }
            // Only Enter and Exit messages are sent here. Unity also sends OnCollisionStay2D and
            // OnTriggerStay2D on each step while a pair stays in contact.
            var events = new List<Action>();
            foreach (var k in nowSolid) if (!solid.Contains(k)) events.Add(() => Collide(k.Item1, k.Item2, "OnCollisionEnter2D", body));
            foreach (var k in solid) if (!nowSolid.Contains(k) && Live(k.Item1) && Live(k.Item2)) events.Add(() => Collide(k.Item1, k.Item2, "OnCollisionExit2D", body));
            foreach (var k in nowTrig) if (!triggers.Contains(k)) events.Add(() => Trigger(k.Item1, k.Item2, "OnTriggerEnter2D"));
            foreach (var k in triggers) if (!nowTrig.Contains(k) && Live(k.Item1) && Live(k.Item2)) events.Add(() => Trigger(k.Item1, k.Item2, "OnTriggerExit2D"));
            solid.Clear(); solid.UnionWith(nowSolid); triggers.Clear(); triggers.UnionWith(nowTrig);
            foreach (var e in events) e();
        }
        static void Send(Collider2D to, string msg, object arg)
        {
            if (!Live(to)) return;
            Deliver(to.gameObject, msg, arg);
            var b = BodyOf(to); if (b != null && b.gameObject != to.gameObject) Deliver(b.gameObject, msg, arg);
        }
        static void Deliver(GameObject g, string msg, object arg) { foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, msg, arg); }
        static void Trigger(Collider2D a, Collider2D b, string msg) { Send(a, msg, b); Send(b, msg, a); }
        static void Collide(Collider2D a, Collider2D b, string msg, Dictionary<Collider2D, Rigidbody2D> body)
        {
            Rigidbody2D ra = body.TryGetValue(a, out var x) ? x : BodyOf(a), rb = body.TryGetValue(b, out var y) ? y : BodyOf(b);
            var rel = (ra?.velocity ?? Vector2.zero) - (rb?.velocity ?? Vector2.zero);
            Send(a, msg, new Collision2D { collider = b, otherCollider = a, rigidbody = rb, otherRigidbody = ra, relativeVelocity = -rel });
            Send(b, msg, new Collision2D { collider = a, otherCollider = b, rigidbody = ra, otherRigidbody = rb, relativeVelocity = rel });
        }

        // ---- queries (triggers included) ----
        // A zero direction asks for a collider containing the point: a solid one first (the latest made), else a trigger.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        /// <summary>
        /// The default mask here is every layer, so colliders on the Ignore Raycast layer are hit.
        /// Unity's default overloads use DefaultRaycastLayers, which leaves that layer out; the
        /// same holds for the OverlapCircleAll and OverlapAreaAll overloads below.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) => Raycast(origin, direction, distance, AllLayers);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var cols = Active().Where(c => (queriesHitTriggers || !c.isTrigger) && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
            if (direction.sqrMagnitude < 1e-12f)
            {
                var hit = cols.LastOrDefault(c => !c.isTrigger && Contains(c.bounds, origin)) ?? cols.LastOrDefault(c => Contains(c.bounds, origin));
                return hit == null ? default : new RaycastHit2D { collider = hit, point = origin };
            }
            var dir = direction.normalized; Collider2D best = null; float bestT = float.PositiveInfinity;
            foreach (var c in cols)
            {
                var b = c.bounds; float t0 = 0, t1 = distance;
                if (!Slab(origin.x, dir.x, b.min.x, b.max.x, ref t0, ref t1) || !Slab(origin.y, dir.y, b.min.y, b.max.y, ref t0, ref t1)) continue;
                if (t0 < bestT) { bestT = t0; best = c; }
            }
            return best == null ? default : new RaycastHit2D { collider = best, point = origin + dir * bestT, distance = bestT, fraction = float.IsInfinity(distance) ? 0 : bestT / distance };
        }
        static bool Contains(Bounds b, Vector2 p) => p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
            float a = (lo - o) / d, b = (hi - o) / d; if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a); t1 = Math.Min(t1, b); return t0 <= t1;
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) => OverlapCircleAll(point, radius, AllLayers);
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Active().Where(c =>
        {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            var b = c.bounds; var q = new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y));
            return (q - point).sqrMagnitude <= radius * radius;
        }).ToArray();
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB) => OverlapAreaAll(pointA, pointB, AllLayers);
        public static Collider2D[] OverlapAreaAll(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            var area = new Bounds((pointA + pointB) / 2, new Vector3(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y), 0));
            return Active().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.bounds.Intersects(area)).ToArray();
        }
    }
}
