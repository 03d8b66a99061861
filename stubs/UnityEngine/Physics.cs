// Stand-in for Unity's physics (not Unity's code), no more than the game needs: velocities move
// rigidbodies, sphere and box colliders send collision and trigger messages once per touch, checked
// along the path moved in the frame, and SphereCast finds the nearest collider in the layer mask.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        static int serial;
        internal readonly int id = ++serial;
        internal Vector3? lastCenter;
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 Center { get { return transform.TransformPoint(LocalCenter); } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual float Reach { get { return 0.5f; } }
        internal virtual bool Overlaps(Vector3 point, float radius) { return Vector3.Distance(point, Center) <= radius + Reach; }
        internal virtual float Cast(Vector3 origin, Vector3 dir, float radius) { return -1; }

        internal Rigidbody Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Live { get { return !destroyed && !pendingDestroy && enabled && !go.pendingDestroy && go.activeInHierarchy; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override float Reach
        {
            get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override float Cast(Vector3 origin, Vector3 dir, float radius)
        {
            var m = origin - Center;
            float r = Reach + radius, b = Vector3.Dot(m, dir), c = m.sqrMagnitude - r * r;
            if (c <= 0) return -1;
            float disc = b * b - c;
            return disc < 0 ? -1 : -b - (float)Math.Sqrt(disc);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }
        internal override float Reach { get { return Vector3.Scale(size, transform.lossyScale).magnitude / 2; } }

        internal override bool Overlaps(Vector3 point, float radius)
        {
            var p = transform.InverseTransformPoint(point);
            var q = new Vector3(
                Mathf.Clamp(p.x, center.x - size.x / 2, center.x + size.x / 2),
                Mathf.Clamp(p.y, center.y - size.y / 2, center.y + size.y / 2),
                Mathf.Clamp(p.z, center.z - size.z / 2, center.z + size.z / 2));
            return Vector3.Distance(transform.TransformPoint(q), point) <= radius;
        }

        internal override float Cast(Vector3 origin, Vector3 dir, float radius)
        {
            var o = transform.InverseTransformPoint(origin);
            var d = transform.InverseTransformPoint(origin + dir) - o;
            var s = transform.lossyScale;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, cc = { center.x, center.y, center.z };
            float[] hh = { size.x / 2 + radius / Math.Abs(s.x), size.y / 2 + radius / Math.Abs(s.y), size.z / 2 + radius / Math.Abs(s.z) };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float lo = cc[i] - hh[i] - oo[i], hi = cc[i] + hh[i] - oo[i];
                if (Math.Abs(dd[i]) < 1e-7f)
                {
                    if (lo > 0 || hi < 0) return -1;
                    continue;
                }
                float t1 = lo / dd[i], t2 = hi / dd[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit && enter > 0 ? enter : -1;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return Host.objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<Collider>()).Where(c => c.Live).ToList();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var dir = direction.normalized;
            float best = float.MaxValue;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float t = c.Cast(origin, dir, radius);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return best != float.MaxValue;
        }

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var o in Host.objects.ToArray())
            {
                var rb = o.destroyed || !o.activeInHierarchy ? null : o.GetComponent<Rigidbody>();
                // Velocity moves the object with no gravity and no collision response, so bodies
                // pass through each other. Unity applies gravity by default and separates touching
                // colliders.
                if (rb != null && !rb.isKinematic) o.transform.position += rb.velocity * dt;
            }
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in all)
            {
                var body = a.Body;
                // Any collider under a Rigidbody counts here, kinematic or not, so a kinematic
                // body against a static collider still sends OnCollisionEnter, which Unity does
                // not.
                if (body == null) continue;
                var end = a.Center;
                var start = a.lastCenter ?? end;
                a.lastCenter = end;
                float r = a.Reach;
                int steps = Math.Min(200, Math.Max(1, (int)Math.Ceiling(Vector3.Distance(start, end) / Math.Max(0.05f, r * 0.5f))));
                var hits = new List<(int, Collider)>();
                foreach (var b in all)
                {
                    if (b == a || b.gameObject == a.gameObject || b.Body == body) continue;
                    for (int i = 0; i <= steps; i++)
                    {
                        if (b.Overlaps(Vector3.LerpUnclamped(start, end, (float)i / steps), r))
                        {
                            hits.Add((i, b));
                            break;
                        }
                    }
                }
                foreach (var (_, b) in hits.OrderBy(h => h.Item1))
                {
                    if (!a.Live || !b.Live) break;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    now.Add(key);
                    if (touching.Contains(key)) continue;
                    touching.Add(key);
                    Contact(a, b, "Enter");
                }
            }
            foreach (var key in touching.ToArray())
            {
                if (now.Contains(key)) continue;
                touching.Remove(key);
                if (key.Item1.Live && key.Item2.Live) Contact(key.Item1, key.Item2, "Exit");
            }
        }

        static void Contact(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                // Triggers get only OnTriggerEnter here. Unity also sends OnTriggerExit, plus
                // OnTriggerStay and OnCollisionStay on every frame of contact.
                if (phase != "Enter") return;
                a.gameObject.SendMessage("OnTriggerEnter", b);
                b.gameObject.SendMessage("OnTriggerEnter", a);
            }
            else
            {
                // Messages go only to the collider's own GameObject, while Unity also sends them
                // to the Rigidbody's GameObject when that is a parent.
                a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = b });
                b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = a });
            }
        }
    }
}
