// Stand-in for the Unity engine's physics: colliders as boxes, spheres and capsules, raycasts,
// rigid bodies under gravity, triggers, collisions and mouse events. Written from the game's calls;
// not the engine's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    /// <summary>
    /// Imitates Unity physics, treating most collider shapes as world-aligned boxes for raycasts
    /// and overlaps. A fixed step moves bodies that are not kinematic, keeps the touching pairs
    /// from one step to the next and sends trigger, collision and mouse messages through the Engine
    /// class.
    /// </summary>
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents => size * 0.5f;
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds b) => min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        /// <summary>The collider's local centre and size; the world box follows the transform.</summary>
        internal virtual (Vector3 center, Vector3 size) LocalBox => (Vector3.zero, Vector3.one);
        public Bounds bounds
        {
            get
            {
                var (c, s) = LocalBox;
                Vector3 ls = transform.lossyScale;
                Vector3 half = Vector3.Scale(new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z)), s) * 0.5f;
                Quaternion r = transform.rotation;
                Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
                Vector3 ext = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(transform.TransformPoint(c), ext * 2);
            }
        }
        /// <summary>
        /// Tests the world-aligned bounding box, so a rotated box or a capsule is hit as its
        /// enclosing box, whereas Unity tests the collider's real shape.
        /// </summary>
        internal virtual bool Raycast(Ray ray, float max, out float distance, out Vector3 normal)
        {
            Bounds b = bounds;
            distance = 0; normal = Vector3.zero;
            float tmin = 0, tmax = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                Vector3 n = Vector3.zero; n[i] = t1 < t2 ? -1 : 1;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tmin) { tmin = t1; normal = n; }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            // A ray that starts inside the collider does not hit it, as in the engine.
            if (normal == Vector3.zero) return false;
            distance = tmin;
            return true;
        }
        internal virtual bool Overlaps(Vector3 point, float radius)
        {
            Bounds b = bounds;
            Vector3 p = new Vector3(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y), Mathf.Clamp(point.z, b.min.z, b.max.z));
            return (p - point).sqrMagnitude <= radius * radius;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override (Vector3, Vector3) LocalBox => (center, size);
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override (Vector3, Vector3) LocalBox => (center, Vector3.one * radius * 2);
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override bool Raycast(Ray ray, float max, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
            distance = 0; normal = Vector3.zero;
            if (disc < 0) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (q <= 0 || t < 0 || t > max) return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }
        internal override bool Overlaps(Vector3 point, float radius) => (transform.TransformPoint(center) - point).magnitude <= radius + WorldRadius;
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override (Vector3, Vector3) LocalBox
        {
            get { Vector3 s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return (center, s); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public float mass = 1f, drag;
        /// <summary>
        /// Divides by mass alone, whereas Unity scales torque by the body's inertia tensor, so spin
        /// rates differ from the engine.
        /// </summary>
        public void AddRelativeTorque(Vector3 t) { if (!isKinematic) angularVelocity += transform.rotation * t / mass * Time.fixedDeltaTime; }
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        /// <summary>
        /// Always the collider's own transform here, whereas Unity gives the attached rigid body's
        /// transform when there is one.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Collider mouseTarget;

        internal static void Reset() { touching.Clear(); mouseTarget = null; gravity = new Vector3(0, -9.81f, 0); }

        static IEnumerable<Collider> Live() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float max) => Raycast(ray.origin, ray.direction, out hit, max, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float max, int mask) => Raycast(ray.origin, ray.direction, out hit, max, mask);
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit) => Raycast(origin, dir, out hit, Mathf.Infinity, DefaultRaycastLayers);
        /// <summary>The nearest hit of a collider whose layer is in the mask, triggers included, within max.</summary>
        public static bool Raycast(Vector3 origin, Vector3 dir, out RaycastHit hit, float max, int mask)
        {
            hit = default;
            Ray ray = new Ray(origin, dir);
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, max, out float d, out Vector3 n) && d < best)
                {
                    best = d;
                    hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
                }
            }
            return hit.collider != null;
        }
        public static Collider[] OverlapSphere(Vector3 center, float radius) => Live().Where(c => c.Overlaps(center, radius)).ToArray();

        /// <summary>One fixed step: bodies fall and move, then triggers and collisions are reported.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider> all = Live().ToList();
            Dictionary<Rigidbody, Vector3> before = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody rb in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
            {
                if (rb.isKinematic || rb.destroyed) continue;
                before[rb] = rb.transform.position;
                if (rb.useGravity) rb.velocity += gravity * dt;
                if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
                if (rb.angularVelocity.sqrMagnitude > 0)
                    rb.transform.rotation = Quaternion.AngleAxis(rb.angularVelocity.magnitude * dt * Mathf.Rad2Deg, rb.angularVelocity) * rb.transform.rotation;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rbb = b.attachedRigidbody;
                    if (ra != null && ra == rbb) continue;
                    if (!a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Trigger messages go out here even when neither collider has a rigid body,
                    // which Unity requires. No Stay messages and no collision Exit messages are
                    // ever sent, unlike Unity.
                    if (a.isTrigger || b.isTrigger)
                    {
                        SendToBody(a, "OnTriggerEnter", b);
                        SendToBody(b, "OnTriggerEnter", a);
                    }
                    else if ((ra != null && before.ContainsKey(ra)) || (rbb != null && before.ContainsKey(rbb)))
                    {
                        Vector3 rel = (ra?.velocity ?? Vector3.zero) - (rbb?.velocity ?? Vector3.zero);
                        foreach (Rigidbody moving in new[] { ra, rbb })
                            if (moving != null && before.TryGetValue(moving, out Vector3 p)) { moving.transform.position = p; moving.velocity = Vector3.zero; }
                        SendToBody(a, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = rel });
                        SendToBody(b, "OnCollisionEnter", new Collision { collider = a, relativeVelocity = -rel });
                    }
                }
            foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
                if (a && b && (a.isTrigger || b.isTrigger)) { SendToBody(a, "OnTriggerExit", b); SendToBody(b, "OnTriggerExit", a); }
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>To the collider's object and, when it differs, to its rigid body's object, as the engine does.</summary>
        static void SendToBody(Collider c, string message, object arg)
        {
            Send(c.gameObject, message, arg);
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Send(rb.gameObject, message, arg);
        }

        static void Send(GameObject g, string message, object arg)
        {
            if (!g) return;
            foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
                if (mb.enabled && mb.awoken) Engine.Call(mb, message, new[] { arg });
        }

        /// <summary>OnMouseDown, OnMouseDrag and OnMouseUp on the collider under the mouse, seen from Camera.main.</summary>
        internal static void MouseEvents()
        {
            Camera cam = Camera.main;
            if (Input.GetMouseButtonDown(0) && cam != null && Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                mouseTarget = hit.collider;
                Send(mouseTarget.gameObject, "OnMouseDown", null);
            }
            else if (Input.GetMouseButton(0) && mouseTarget) Send(mouseTarget.gameObject, "OnMouseDrag", null);
            if (Input.GetMouseButtonUp(0) && mouseTarget) { Send(mouseTarget.gameObject, "OnMouseUp", null); mouseTarget = null; }
        }
    }

    public class Ping
    {
        public string ip;
        /// <summary>There is no network here, so a ping never completes.</summary>
        public bool isDone => false;
        public Ping(string address) { ip = address; }
        public void DestroyPing() { }
    }
}
