// Stand-in for the Unity engine (not Unity's code): plain physics. Box colliders as world boxes,
// raycasts, rigidbodies that move by their velocity, and trigger and collision messages for the
// pairs that start or stop overlapping. The one collision response: a body that comes down onto a
// solid collider stops on it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationZ = 64, FreezeAll = 126
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// A collider other than a BoxCollider gets a zero-size box at its position in this stub,
        /// unlike Unity, which gives the box around the collider's real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // The world box around the rotated corners.
        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
                for (int i = 0; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1))));
                return b;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The velocity changes at once in this stub, whereas Unity applies a force in this default
        /// mode during the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live()
        {
            return Engine.all.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        // Nearest first. Layer 2 (Ignore Raycast) and a box that holds the origin are skipped.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                if (c.gameObject.layer == 2) continue;
                // Rays are tested against this world-aligned box, so a rotated box is also hit in
                // the empty corners of its enclosing box, unlike Unity, which tests the collider's
                // own shape.
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss) hits.Add(new RaycastHit { collider = c, distance = near, point = origin + d * near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        // One fixed step: bodies move, then the pairs that began or stopped overlapping are told.
        internal static void Simulate(float dt)
        {
            HashSet<(Collider, Collider)> landed = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in Engine.all.OfType<Rigidbody>().ToList())
            {
                if (rb.isKinematic || !rb.gameObject.activeInHierarchy) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                RigidbodyConstraints k = rb.constraints;
                if ((k & RigidbodyConstraints.FreezePositionX) != 0) rb.velocity.x = 0;
                if ((k & RigidbodyConstraints.FreezePositionY) != 0) rb.velocity.y = 0;
                if ((k & RigidbodyConstraints.FreezePositionZ) != 0) rb.velocity.z = 0;
                rb.transform.position += rb.velocity * dt;
                if (rb.velocity.y < 0) Land(rb, rb.velocity.y * dt, landed);
            }
            List<Collider> live = Live().ToList();
            var boxes = live.Select(c => (c, c.bounds, c.attachedRigidbody)).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if ((a.Item3 == null && b.Item3 == null) || a.Item3 == b.Item3) continue;
                    if (!a.Item2.Intersects(b.Item2) && !landed.Contains((a.c, b.c)) && !landed.Contains((b.c, a.c))) continue;
                    now.Add((a.c, b.c));
                    if (!touching.Contains((a.c, b.c))) Tell(a.c, b.c, true);
                }
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) Tell(p.Item1, p.Item2, false);
            touching = now;
        }

        // A body whose solid collider went down through the top of another object's solid collider
        // in this step is put back on that top, and its fall ends. The pairs count as touching.
        static void Land(Rigidbody rb, float fall, HashSet<(Collider, Collider)> landed)
        {
            List<Collider> solid = Live().Where(c => !c.isTrigger).ToList();
            float lift = 0;
            foreach (Collider c in solid.Where(c => c.attachedRigidbody == rb))
                foreach (Collider o in solid.Where(o => o.attachedRigidbody != rb))
                {
                    Bounds a = c.bounds, b = o.bounds;
                    if (a.min.x >= b.max.x || a.max.x <= b.min.x || a.min.z >= b.max.z || a.max.z <= b.min.z) continue;
                    if (a.min.y >= b.max.y || a.min.y - fall < b.max.y - 1e-4f) continue;
                    lift = Math.Max(lift, b.max.y - a.min.y);
                    landed.Add((c, o));
                }
            if (lift == 0) return;
            rb.transform.position += new Vector3(0, lift, 0);
            rb.velocity.y = 0;
        }

        static void Tell(Collider a, Collider b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            if (!enter && !trigger) return;
            // Solid pairs only ever get OnCollisionEnter here, and no pair gets a Stay message,
            // whereas Unity also sends OnCollisionExit and the Stay messages.
            string message = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : "OnCollisionEnter";
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object arg = trigger ? (object)other : new Collision { collider = other };
                if (self.destroyed) continue;
                Engine.Send(self.gameObject, message, arg);
                Rigidbody rb = self.attachedRigidbody;
                if (rb != null && rb.gameObject != self.gameObject) Engine.Send(rb.gameObject, message, arg);
            }
        }
    }
}
