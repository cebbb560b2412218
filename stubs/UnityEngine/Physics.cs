// Stand-in for Unity's physics: rigidbodies, box colliders, trigger and collision messages, raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic, freezeRotation;
        public RigidbodyConstraints constraints;
        [NonSerialized] internal bool sleeping;
        [NonSerialized] internal Vector3 force;
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            sleeping = false;
            if (mode == ForceMode.Force) force += f / mass;
            else if (mode == ForceMode.Acceleration) force += f;
            else velocity += mode == ForceMode.Impulse ? f / mass : f;
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds
        {
            // Rotation is ignored here: the box keeps its scaled size on the world axes, whereas
            // Unity's bounds enclose the rotated box.
            get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z))); }
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public bool Intersects(Bounds o, float slack = 0)
        {
            for (int i = 0; i < 3; i++) if (min[i] > o.max[i] + slack || o.min[i] > max[i] + slack) return false;
            return true;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        const float Slack = 0.01f;

        static IEnumerable<Collider> Live()
        {
            return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Collider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>Moves the bodies, stops solid ones at solid colliders, and sends the enter/stay/exit messages.</summary>
        internal static void Step(float dt)
        {
            if (dt <= 0) return;
            List<Collider> all = Live().ToList();
            foreach (Rigidbody rb in all.Select(c => c.attachedRigidbody).Where(r => r != null).Distinct())
            {
                if (rb.isKinematic || rb.sleeping || !rb.gameObject.activeInHierarchy) continue;
                Vector3 v = rb.velocity + (rb.useGravity ? gravity * dt : Vector3.zero) + rb.force * dt;
                v = v * (1f / (1f + rb.drag * dt));
                if ((rb.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
                if ((rb.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
                rb.velocity = v;
                rb.force = Vector3.zero;
                rb.transform.position += v * dt;
                foreach (Collider mine in all.Where(c => c.attachedRigidbody == rb && !c.isTrigger))
                    foreach (Collider other in all.Where(c => !c.isTrigger && c.attachedRigidbody != rb))
                        PushOut(rb, mine, other);
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if ((a.attachedRigidbody == null && b.attachedRigidbody == null) || a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (a.bounds.Intersects(b.bounds, a.isTrigger || b.isTrigger ? 0 : Slack)) now.Add((a, b));
                }
            foreach (var p in now) Notify(p, contacts.Contains(p) ? "Stay" : "Enter");
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Notify(p, "Exit");
            contacts = now;
        }

        static void PushOut(Rigidbody rb, Collider mine, Collider other)
        {
            Bounds a = mine.bounds, b = other.bounds;
            if (!a.Intersects(b)) return;
            int axis = -1; float best = float.MaxValue, move = 0;
            // Overlap is undone by moving the body along x or y only, whichever shift is shorter,
            // whereas Unity's solver works in all three dimensions.
            for (int i = 0; i < 2; i++)
            {
                float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                float d = up < down ? up : -down;
                if (Mathf.Abs(d) < best) { best = Mathf.Abs(d); axis = i; move = d; }
            }
            Vector3 shift = Vector3.zero; shift[axis] = move;
            rb.transform.position += shift;
            Vector3 v = rb.velocity;
            if (v[axis] * move < 0) { v[axis] = 0; rb.velocity = v; }
        }

        static void Notify((Collider, Collider) p, string phase)
        {
            Collider a = p.Item1, b = p.Item2;
            if (a == null || b == null) return;
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTrigger" + phase, b, SendMessageOptions.DontRequireReceiver);
                if (a != null && b != null) b.gameObject.SendMessage("OnTrigger" + phase, a, SendMessageOptions.DontRequireReceiver);
                return;
            }
            // The Collision carries only the other collider, with relativeVelocity left zero and
            // no contact points, unlike Unity's.
            a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
            if (a != null && b != null) b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.MaxValue)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Live())
            {
                Bounds b = c.bounds;
                float tmin = 0, tmax = distance;
                bool miss = false;
                // Each enabled collider, triggers included, is tested as its bounds box with the
                // entry distance clamped at 0, so a ray starting inside a collider hits it at
                // distance 0, whereas Unity skips colliders that contain the ray's origin.
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Mathf.Abs(ray.direction[i]) < 1e-8f) { miss = ray.origin[i] < b.min[i] || ray.origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - ray.origin[i]) / ray.direction[i], t2 = (b.max[i] - ray.origin[i]) / ray.direction[i];
                    tmin = Mathf.Max(tmin, Mathf.Min(t1, t2)); tmax = Mathf.Min(tmax, Mathf.Max(t1, t2));
                    miss = tmin > tmax;
                }
                if (!miss && tmin < hit.distance) hit = new RaycastHit { distance = tmin, point = ray.GetPoint(tmin), collider = c };
            }
            return hit.collider != null;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.MaxValue) { return Raycast(new Ray(origin, direction), out hit, distance); }
    }
}
