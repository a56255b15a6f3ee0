// Stand-in for UnityEngine physics (Unity engine): 2D colliders and bodies, Physics2D, layers, contact messages, minimal 3D triggers.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    // World-space shape: a circle/sphere (H.x = radius) or an axis-aligned box (H = half extents).
    internal struct PhysShape
    {
        public bool Circle;
        public Vector3 C, H;

        public bool Contains(Vector2 p) => Circle
            ? Sq(p.x - C.x) + Sq(p.y - C.y) <= H.x * H.x
            : Math.Abs(p.x - C.x) <= H.x && Math.Abs(p.y - C.y) <= H.y;

        internal static float Sq(float f) => f * f;

        /// <summary>
        /// Transform rotation is not used, so every box stays axis-aligned; Unity turns box
        /// colliders with their transform.
        /// </summary>
        internal static PhysShape Make(Component c, bool circle, Vector3 offset, Vector3 size, bool flat)
        {
            Transform t = c.transform;
            Vector3 s = t.lossyScale;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            Vector3 p = t.position + Vector3.Scale(offset, s);
            var r = new PhysShape { Circle = circle, C = p };
            if (circle)
            {
                float m = Math.Max(s.x, s.y);
                if (!flat) m = Math.Max(m, s.z);
                r.H = new Vector3(size.x * m, size.x * m, size.x * m);
            }
            else r.H = Vector3.Scale(size, s) * 0.5f;
            return r;
        }

        // 2D overlap; n: normal pointing from b to a; pts: contact points.
        public static bool Overlap(PhysShape a, PhysShape b, out Vector2 n, out Vector2[] pts)
        {
            n = default; pts = null;
            float dx = a.C.x - b.C.x, dy = a.C.y - b.C.y;
            if (a.Circle && b.Circle)
            {
                float rr = a.H.x + b.H.x, d2 = dx * dx + dy * dy;
                if (d2 >= rr * rr) return false;
                float d = (float)Math.Sqrt(d2);
                n = d > 1e-6f ? new Vector2(dx / d, dy / d) : Vector2.up;
                pts = new[] { (Vector2)b.C + n * b.H.x };
                return true;
            }
            if (!a.Circle && !b.Circle)
            {
                float px = a.H.x + b.H.x - Math.Abs(dx), py = a.H.y + b.H.y - Math.Abs(dy);
                if (px <= 0 || py <= 0) return false;
                float x0 = Math.Max(a.C.x - a.H.x, b.C.x - b.H.x), x1 = Math.Min(a.C.x + a.H.x, b.C.x + b.H.x);
                float y0 = Math.Max(a.C.y - a.H.y, b.C.y - b.H.y), y1 = Math.Min(a.C.y + a.H.y, b.C.y + b.H.y);
                if (px < py)
                {
                    n = new Vector2(dx >= 0 ? 1 : -1, 0);
                    float x = dx >= 0 ? x0 : x1;
                    pts = new[] { new Vector2(x, y0), new Vector2(x, y1) };
                }
                else
                {
                    n = new Vector2(0, dy >= 0 ? 1 : -1);
                    float y = dy >= 0 ? y0 : y1;
                    pts = new[] { new Vector2(x0, y), new Vector2(x1, y) };
                }
                return true;
            }
            bool flip = !a.Circle;
            PhysShape c = flip ? b : a, box = flip ? a : b;
            if (!CircleBox(c, box, out n, out Vector2 pt)) return false;
            if (flip) n = -n;
            pts = new[] { pt };
            return true;
        }

        // n points from the box to the circle.
        private static bool CircleBox(PhysShape c, PhysShape box, out Vector2 n, out Vector2 pt)
        {
            float cx = Math.Clamp(c.C.x, box.C.x - box.H.x, box.C.x + box.H.x);
            float cy = Math.Clamp(c.C.y, box.C.y - box.H.y, box.C.y + box.H.y);
            pt = new Vector2(cx, cy);
            float dx = c.C.x - cx, dy = c.C.y - cy, d2 = dx * dx + dy * dy;
            n = default;
            if (d2 >= c.H.x * c.H.x) return false;
            if (d2 > 1e-12f) { float d = (float)Math.Sqrt(d2); n = new Vector2(dx / d, dy / d); return true; }
            float ox = c.C.x - box.C.x, oy = c.C.y - box.C.y;
            if (box.H.x - Math.Abs(ox) < box.H.y - Math.Abs(oy)) n = new Vector2(ox >= 0 ? 1 : -1, 0);
            else n = new Vector2(0, oy >= 0 ? 1 : -1);
            return true;
        }

        public static bool Overlap3(PhysShape a, PhysShape b)
        {
            if (a.Circle && b.Circle) return (a.C - b.C).sqrMagnitude < Sq(a.H.x + b.H.x);
            if (!a.Circle && !b.Circle)
                return Math.Abs(a.C.x - b.C.x) < a.H.x + b.H.x && Math.Abs(a.C.y - b.C.y) < a.H.y + b.H.y
                    && Math.Abs(a.C.z - b.C.z) < a.H.z + b.H.z;
            PhysShape c = a.Circle ? a : b, box = a.Circle ? b : a;
            Vector3 q = new Vector3(Math.Clamp(c.C.x, box.C.x - box.H.x, box.C.x + box.H.x),
                Math.Clamp(c.C.y, box.C.y - box.H.y, box.C.y + box.H.y), Math.Clamp(c.C.z, box.C.z - box.H.z, box.C.z + box.H.z));
            return (c.C - q).sqrMagnitude < c.H.x * c.H.x;
        }

        // Ray (unit direction d) against this shape in 2D; t: distance to the first hit (0 if the origin is inside).
        public bool Ray(Vector2 o, Vector2 d, float max, out float t)
        {
            t = 0;
            if (Contains(o)) return true;
            if (Circle)
            {
                float fx = o.x - C.x, fy = o.y - C.y, bq = fx * d.x + fy * d.y, cq = fx * fx + fy * fy - H.x * H.x;
                float disc = bq * bq - cq;
                if (disc < 0) return false;
                t = -bq - (float)Math.Sqrt(disc);
                return t >= 0 && t <= max;
            }
            float t0 = 0, t1 = max;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, lo = (i == 0 ? C.x - H.x : C.y - H.y), hi = (i == 0 ? C.x + H.x : C.y + H.y);
                if (Math.Abs(di) < 1e-9f) { if (oi < lo || oi > hi) return false; continue; }
                float a = (lo - oi) / di, b = (hi - oi) / di;
                if (a > b) (a, b) = (b, a);
                t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                if (t0 > t1) return false;
            }
            t = t0;
            return true;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        protected Collider2D() => Physics2D.colliders.Add(this);
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);
        public Bounds bounds { get { PhysShape s = Shape(); return new Bounds(s.C, s.H * 2f); } }
        public bool OverlapPoint(Vector2 point) => Shape().Contains(point);

        // Geometric test on demand (also for objects no physics step has seen yet).
        public bool IsTouching(Collider2D other) =>
            other != null && !ReferenceEquals(other, this) && enabled && other.enabled && PhysShape.Overlap(Shape(), other.Shape(), out _, out _);

        internal abstract PhysShape Shape();
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }
        internal override PhysShape Shape() => PhysShape.Make(this, true, offset, new Vector3(m_Radius, 0, 0), true);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = Vector2.one;
        public Vector2 size { get => m_Size; set => m_Size = value; }
        internal override PhysShape Shape() => PhysShape.Make(this, false, offset, m_Size, true);
    }

    public class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 m_Velocity;
        [SerializeField] private bool m_IsKinematic;
        /// <summary>
        /// The default here is 0, where Unity's default gravity scale is 1.
        /// </summary>
        [SerializeField] private float m_GravityScale;  // no gravity in this stand-in
        internal Vector2? pending;

        public Rigidbody2D() => Physics2D.bodies.Add(this);
        public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public float gravityScale { get => m_GravityScale; set => m_GravityScale = value; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        // applied at the next physics step
        public void MovePosition(Vector2 p) => pending = p;
    }

    public struct ContactPoint2D
    {
        public Vector2 normal { get; internal set; }
        public Vector2 point { get; internal set; }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Rigidbody2D rigidbody { get; internal set; }
        public Rigidbody2D otherRigidbody { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
        public int contactCount => contacts.Length;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public Transform transform => collider == null ? null : rigidbody != null ? rigidbody.transform : collider.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public struct LayerMask
    {
        private static readonly string[] names = new string[32];
        private int m_Mask;

        static LayerMask()
        {
            // Layer names are a fixed table here, including layer 8, and NameToLayer and GetMask
            // go by it; Unity reads layer names from the project's settings.
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Touchable";
        }

        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
        public static int NameToLayer(string name) => string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";

        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int i = NameToLayer(n); if (i >= 0) m |= 1 << i; }
            return m;
        }
    }

    public static class Physics2D
    {
        public const int IgnoreRaycastLayer = 1 << 2, DefaultRaycastLayers = ~IgnoreRaycastLayer, AllLayers = ~0;
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        internal static readonly List<Collider> colliders3 = new List<Collider>();
        // the layer collision matrix is a project setting: kept across Engine.Reset
        private static readonly bool[,] ignored = new bool[32, 32];
        private static List<Contact> contacts = new List<Contact>(), contacts3 = new List<Contact>();

        private class Contact
        {
            public Component A, B;
            public GameObject GoA, GoB, RbA, RbB;
            public bool Trig;
            public Vector2 N;
            public Vector2[] Pts;
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored[layer1, layer2];

        [ModuleInitializer]
        internal static void Init()
        {
            Engine.PhysicsStep += Step;
            Engine.Resetting += () =>
            {
                colliders.Clear(); bodies.Clear(); colliders3.Clear(); contacts.Clear(); contacts3.Clear();
            };
        }

        internal static bool Live(Component c) => c != null && c.gameObject.IsLive && c.gameObject.activeInHierarchy;

        private static List<T> LiveOf<T>(List<T> all, Func<T, bool> on) where T : Component
        {
            all.RemoveAll(c => c == null);
            var l = new List<T>();
            foreach (T c in all) if (Live(c) && on(c)) l.Add(c);
            return l;
        }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            float len = direction.magnitude;
            foreach (Collider2D c in LiveOf(colliders, x => x.enabled))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                PhysShape s = c.Shape();
                float t = 0;
                if (len < 1e-9f ? !s.Contains(origin) : !s.Ray(origin, direction / len, distance, out t)) continue;
                hits.Add(new RaycastHit2D { collider = c, distance = t, point = len < 1e-9f ? origin : origin + direction / len * t });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        private static bool Dynamic(Rigidbody2D r) => r != null && !r.isKinematic;

        /// <summary>
        /// Bodies only move and overlaps are only reported through messages, never resolved; Unity
        /// pushes solid colliders of dynamic bodies apart.
        /// </summary>
        private static void Step(float dt)
        {
            foreach (Rigidbody2D b in LiveOf(bodies, x => true))
            {
                // Kinematic bodies are not moved by their velocity in this stub; Unity moves a
                // kinematic Rigidbody2D by its velocity too.
                if (b.pending.HasValue) { b.position = b.pending.Value; b.pending = null; }
                else if (!b.isKinematic && b.velocity != Vector2.zero) b.position += b.velocity * dt;
            }

            List<Collider2D> live = LiveOf(colliders, x => x.enabled);
            var shapes = live.ConvertAll(c => c.Shape());
            var rbs = live.ConvertAll(c => c.attachedRigidbody);
            var now = new List<Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    Rigidbody2D ra = rbs[i], rb = rbs[j];
                    if (ra == null && rb == null || ra != null && ReferenceEquals(ra, rb)) continue;
                    if (ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    bool trig = a.isTrigger || b.isTrigger;
                    if (!trig && !Dynamic(ra) && !Dynamic(rb)) continue;
                    if (!PhysShape.Overlap(shapes[i], shapes[j], out Vector2 n, out Vector2[] pts)) continue;
                    now.Add(new Contact
                    {
                        A = a, B = b, GoA = a.gameObject, GoB = b.gameObject, RbA = ra?.gameObject, RbB = rb?.gameObject,
                        Trig = trig, N = n, Pts = pts
                    });
                }
            contacts = Dispatch(contacts, now, false);

            List<Collider> live3 = LiveOf(colliders3, x => x.enabled);
            var sh3 = live3.ConvertAll(c => c.Shape());
            now = new List<Contact>();
            // 3D trigger pairs need no Rigidbody here, and solid 3D contacts send no messages;
            // Unity needs a Rigidbody on one side and sends OnCollision messages for solid 3D
            // contacts. These pairs are also filtered by the 2D layer matrix, while Unity keeps a
            // separate matrix for 3D physics.
            for (int i = 0; i < live3.Count; i++)
                for (int j = i + 1; j < live3.Count; j++)
                    if ((live3[i].isTrigger || live3[j].isTrigger) && !ignored[live3[i].gameObject.layer, live3[j].gameObject.layer]
                        && PhysShape.Overlap3(sh3[i], sh3[j]))
                        now.Add(new Contact { A = live3[i], B = live3[j], GoA = live3[i].gameObject, GoB = live3[j].gameObject, Trig = true });
            contacts3 = Dispatch(contacts3, now, true);
        }

        private static List<Contact> Dispatch(List<Contact> old, List<Contact> now, bool is3)
        {
            foreach (Contact c in now)
            {
                bool stay = old.Exists(o => ReferenceEquals(o.A, c.A) && ReferenceEquals(o.B, c.B) && o.Trig == c.Trig);
                Send(c, stay ? "Stay" : "Enter", is3);
            }
            foreach (Contact o in old)
                if (!now.Exists(c => ReferenceEquals(o.A, c.A) && ReferenceEquals(o.B, c.B) && o.Trig == c.Trig))
                {
                    o.Pts = new Vector2[0];
                    Send(o, "Exit", is3);
                }
            return now;
        }

        private static void Send(Contact c, string phase, bool is3)
        {
            string name = (c.Trig ? "OnTrigger" : "OnCollision") + phase + (is3 ? "" : "2D");
            for (int side = 0; side < 2; side++)
            {
                bool a = side == 0;
                GameObject go = a ? c.GoA : c.GoB, rbGo = a ? c.RbA : c.RbB;
                object arg = a ? c.B : c.A;
                if (!c.Trig)
                {
                    var pts = Array.ConvertAll(c.Pts, p => new ContactPoint2D { point = p, normal = a ? c.N : -c.N });
                    var other = (Collider2D)(a ? c.B : c.A);
                    GameObject otherRb = a ? c.RbB : c.RbA;
                    arg = new Collision2D
                    {
                        collider = other, otherCollider = (Collider2D)(a ? c.A : c.B), contacts = pts,
                        rigidbody = otherRb?.GetComponent<Rigidbody2D>(), otherRigidbody = rbGo?.GetComponent<Rigidbody2D>(),
                        gameObject = otherRb ?? (a ? c.GoB : c.GoA)
                    };
                }
                SendTo(go, name, arg);
                if (rbGo != null && !ReferenceEquals(rbGo, go)) SendTo(rbGo, name, arg);
            }
        }

        private static void SendTo(GameObject go, string name, object arg)
        {
            if (go != null && go.activeInHierarchy) Engine.Send(go, name, arg);
        }
    }

    public abstract class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector3 m_Center;

        protected Collider() => Physics2D.colliders3.Add(this);
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Bounds bounds { get { PhysShape s = Shape(); return new Bounds(s.C, s.H * 2f); } }
        internal abstract PhysShape Shape();
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Size = Vector3.one;
        public Vector3 size { get => m_Size; set => m_Size = value; }
        internal override PhysShape Shape() => PhysShape.Make(this, false, center, m_Size, false);
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private float m_Radius = 0.5f;
        public float radius { get => m_Radius; set => m_Radius = value; }
        internal override PhysShape Shape() => PhysShape.Make(this, true, center, new Vector3(m_Radius, 0, 0), false);
    }
}
