// Stands in for Unity's 3D physics: Physics (step, Raycast), Ray, RaycastHit, Bounds, ForceMode, Collision,
// and the engine hooks EngineHost.PhysicsStep / EngineHost.MouseDown. Axis-aligned boxes, rotation ignored.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Vector3 direction { get => dir; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get => extents * 2f; }
        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
        public bool Intersects(Bounds o)
        {
            Vector3 a = min, b = max, c = o.min, d = o.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
        // distance is where the ray enters (negative when it starts inside).
        public bool IntersectRay(Ray ray, out float distance)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            Vector3 a = min, b = max;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1e-8f) { if (o < a[i] || o > b[i]) { distance = 0; return false; } continue; }
                float t1 = (a[i] - o) / d, t2 = (b[i] - o) / d;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far && far >= 0;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        internal Collision(Collider other) { collider = other; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

#pragma warning disable CA2255 // the engine hooks are set when the stand-in assembly loads
        [ModuleInitializer]
        internal static void Hook()
        {
            EngineHost.PhysicsStep = Simulate;
            EngineHost.MouseDown = screen =>
            {
                Camera cam = Camera.main;
                if (cam != null && Raycast(cam.ScreenPointToRay(screen), out RaycastHit hit))
                    hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            };
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);

        // Nearest active, enabled collider in the mask whose box the ray enters (not one holding the origin).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.bounds.IntersectRay(ray, out float d) && d >= 0 && d <= best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        // One physics step: move non-kinematic bodies, then send enter events for pairs that newly overlap.
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(step);
            List<Collider> cols = Live();
            var bodies = cols.ConvertAll(c => c.attachedRigidbody);
            var boxes = cols.ConvertAll(c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if ((ra == null && rb == null) || ra == rb || a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
                    now.Add((a, b));
                    // Only enter messages come from this step: a pair that stays in contact gets
                    // nothing more, and a pair that separates is dropped from the set silently.
                    // Unity also sends the Stay and Exit messages.
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    // Collision messages go to any overlapping non-trigger pair with at least one
                    // body, since whether a body is kinematic is not checked here. In Unity, a
                    // kinematic body meeting a static or another kinematic collider gets no
                    // collision message.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, ra, "OnTriggerEnter", b);
                        Send(b, rb, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a, ra, "OnCollisionEnter", new Collision(b));
                        Send(b, rb, "OnCollisionEnter", new Collision(a));
                    }
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static List<Collider> Live()
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        // To the collider's object and, when the body sits on another object, to the body's object too
        // (every MonoBehaviour, private methods too; a thrown exception is logged and the step goes on).
        static void Send(Collider c, Rigidbody rb, string message, object arg)
        {
            c.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (rb != null && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }
}
