// Stand-in for Unity's 2D physics: circle and box colliders, Rigidbody2D, and the trigger/collision messages of each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D trigger and collision messages without moving anything. Each Step finds
    /// overlapping pairs of active colliders with shape tests in world xy. It keeps the pairs that
    /// are touching from one step to the next, keyed by both collider ids. It sends Exit, then
    /// Enter, then Stay messages to each side's object and to its body's object.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        internal Rigidbody2D body => gameObject.GetComponentInParent<Rigidbody2D>();

        internal Vector2 center => transform.TransformPoint(offset);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    /// <summary>Marks its object's colliders (and its children's) as a body; nothing moves by physics here.</summary>
    public class Rigidbody2D : Component { }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
        /// <summary>Points from the other collider towards the receiving one.</summary>
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        /// <summary>The other collider.</summary>
        public Collider2D collider { get; internal set; }
        /// <summary>The other body's object, or the other collider's when it has no body.</summary>
        public GameObject gameObject { get; internal set; }
        /// <summary>
        /// Always holds exactly one contact point, while Unity can report two contact points for
        /// one contact, for example between two boxes.
        /// </summary>
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public static class Physics2D
    {
        sealed class Pair
        {
            internal Collider2D a, b;
            internal bool trigger;
        }

        static readonly Dictionary<long, Pair> touching = new Dictionary<long, Pair>();

        /// <summary>
        /// One fixed step: overlapping pairs of active colliders where at least one side has a Rigidbody2D
        /// get Enter, then Stay on later steps, then Exit (Trigger messages if either is a trigger, else Collision).
        /// </summary>
        internal static void Step()
        {
            var active = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (Collider2D c in Engine.colliders)
                if (!c.destroyed && c.enabledValue && c.gameObject.inHierarchy)
                {
                    active.Add(c);
                    bodies.Add(c.body);
                }
            var now = new Dictionary<long, Pair>();
            var entered = new List<(Pair, Vector2, Vector2)>();
            var stayed = new List<(Pair, Vector2, Vector2)>();
            for (int i = 0; i < active.Count; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < active.Count; j++)
                {
                    if (i == j || (bodies[j] != null && j < i) || bodies[i] == (object)bodies[j]) continue;
                    Collider2D a = active[i], b = active[j];
                    if (!Overlap(a, b, out Vector2 normal, out Vector2 point)) continue;
                    long key = a.id < b.id ? ((long)a.id << 32) | (uint)b.id : ((long)b.id << 32) | (uint)a.id;
                    if (touching.Remove(key, out Pair pair)) stayed.Add((pair, normal, point));
                    else
                    {
                        pair = new Pair { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                        entered.Add((pair, normal, point));
                    }
                    now[key] = pair;
                }
            }
            foreach (Pair gone in touching.Values)
                Notify(gone, "Exit", Vector2.zero, Vector2.zero);
            touching.Clear();
            foreach (var kv in now) touching[kv.Key] = kv.Value;
            foreach (var (pair, normal, point) in entered) Notify(pair, "Enter", normal, point);
            foreach (var (pair, normal, point) in stayed) Notify(pair, "Stay", normal, point);
        }

        internal static void Clear() => touching.Clear();

        /// <summary>The active colliders that hold the world point, nearest z first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            var found = new List<Collider2D>();
            foreach (Collider2D c in Engine.colliders)
            {
                if (c.destroyed || !c.enabledValue || !c.gameObject.inHierarchy) continue;
                if (c is CircleCollider2D circle ? (point - circle.center).magnitude <= circle.worldRadius : Holds((BoxCollider2D)c, point))
                    found.Add(c);
            }
            found.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return found.ToArray();
        }

        static bool Holds(BoxCollider2D box, Vector2 point)
        {
            Frame(box, out Vector2 c, out Vector2 ux, out Vector2 uy, out Vector2 half);
            Vector2 d = point - c;
            return Math.Abs(Vector2.Dot(d, ux)) <= half.x && Math.Abs(Vector2.Dot(d, uy)) <= half.y;
        }

        /// <summary>Sends the message to both sides: each collider's object and its body's object.</summary>
        static void Notify(Pair pair, string phase, Vector2 normal, Vector2 point)
        {
            if (pair.trigger)
            {
                Send(pair.a, "OnTrigger" + phase + "2D", pair.b);
                Send(pair.b, "OnTrigger" + phase + "2D", pair.a);
                return;
            }
            Send(pair.a, "OnCollision" + phase + "2D", MakeCollision(pair.b, normal, point));
            Send(pair.b, "OnCollision" + phase + "2D", MakeCollision(pair.a, -normal, point));
        }

        static Collision2D MakeCollision(Collider2D other, Vector2 normal, Vector2 point)
        {
            Rigidbody2D otherBody = other.destroyed ? null : other.body;
            return new Collision2D
            {
                collider = other,
                gameObject = otherBody != null ? otherBody.gameObject : other.gameObject,
                contacts = new[] { new ContactPoint2D { point = point, normal = normal } },
            };
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (to.destroyed || !to.gameObject.inHierarchy) return;
            Engine.Send(to.gameObject, message, arg);
            Rigidbody2D body = to.body;
            if (body != null && body.gameObject != to.gameObject) Engine.Send(body.gameObject, message, arg);
        }

        /// <summary>Overlap in world xy; normal points from b towards a.</summary>
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out Vector2 point)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = ca.center - cb.center;
                float dist = d.magnitude, rb = cb.worldRadius;
                normal = dist > 0 ? d / dist : Vector2.up;
                point = cb.center + normal * rb;
                return dist < ca.worldRadius + rb;
            }
            if (a is CircleCollider2D circle && b is BoxCollider2D box)
                return CircleBox(circle, box, out normal, out point);
            if (a is BoxCollider2D box2 && b is CircleCollider2D circle2)
            {
                bool hit = CircleBox(circle2, box2, out normal, out point);
                normal = -normal;
                return hit;
            }
            return BoxBox((BoxCollider2D)a, (BoxCollider2D)b, out normal, out point);
        }

        static void Frame(BoxCollider2D box, out Vector2 center, out Vector2 ux, out Vector2 uy, out Vector2 half)
        {
            center = box.center;
            ux = box.transform.rotation * Vector3.right;
            uy = box.transform.rotation * Vector3.up;
            ux = ux.magnitude > 0 ? ux / ux.magnitude : Vector2.right;
            uy = uy.magnitude > 0 ? uy / uy.magnitude : Vector2.up;
            Vector3 s = box.transform.lossyScale;
            half = new Vector2(Math.Abs(box.size.x * s.x) / 2, Math.Abs(box.size.y * s.y) / 2);
        }

        /// <summary>Normal points from the box towards the circle.</summary>
        static bool CircleBox(CircleCollider2D circle, BoxCollider2D box, out Vector2 normal, out Vector2 point)
        {
            Frame(box, out Vector2 c, out Vector2 ux, out Vector2 uy, out Vector2 half);
            Vector2 p = circle.center, d = p - c;
            float lx = Vector2.Dot(d, ux), ly = Vector2.Dot(d, uy);
            float qx = Mathf.Clamp(lx, -half.x, half.x), qy = Mathf.Clamp(ly, -half.y, half.y);
            point = c + ux * qx + uy * qy;
            if (qx == lx && qy == ly)
            {
                // The centre is inside the box: push out along the nearest side.
                normal = half.x - Math.Abs(lx) < half.y - Math.Abs(ly) ? ux * Mathf.Sign(lx) : uy * Mathf.Sign(ly);
                return true;
            }
            Vector2 away = p - point;
            float dist = away.magnitude;
            normal = away / dist;
            return dist < circle.worldRadius;
        }

        /// <summary>Separating axes of two rotated boxes; the normal is the axis of least overlap.</summary>
        static bool BoxBox(BoxCollider2D a, BoxCollider2D b, out Vector2 normal, out Vector2 point)
        {
            Frame(a, out Vector2 ca, out Vector2 ax, out Vector2 ay, out Vector2 ha);
            Frame(b, out Vector2 cb, out Vector2 bx, out Vector2 by, out Vector2 hb);
            Vector2 d = cb - ca;
            normal = Vector2.up;
            point = (ca + cb) / 2;
            float least = float.MaxValue;
            foreach (Vector2 axis in new[] { ax, ay, bx, by })
            {
                float ra = ha.x * Math.Abs(Vector2.Dot(ax, axis)) + ha.y * Math.Abs(Vector2.Dot(ay, axis));
                float rb = hb.x * Math.Abs(Vector2.Dot(bx, axis)) + hb.y * Math.Abs(Vector2.Dot(by, axis));
                float dist = Vector2.Dot(d, axis);
                float overlap = ra + rb - Math.Abs(dist);
                if (overlap <= 0) return false;
                if (overlap < least)
                {
                    least = overlap;
                    normal = axis * (dist > 0 ? -1 : 1);
                }
            }
            return true;
        }
    }
}
