// Part of the Unity engine stand-in: raycasts against collider bounds, OnTriggerEnter for trigger bounds that come to overlap,
// and wheels that roll the body they are on.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Vector3 point { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        /// <summary>Every layer but 2, "Ignore Raycast".</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        // The enabled colliders of active objects.
        static Collider[] Live() => Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) =>
            Raycast(origin, direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        /// <summary>The nearest collider whose bounds the ray enters within maxDistance, of a layer in the mask.
        /// As in Unity, a collider that the ray starts inside is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return false;
            float best = maxDistance;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Enter(c.bounds, origin, dir, out float t, out Vector3 normal) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, normal = normal, point = origin + dir * t };
                }
            }
            return hitInfo.collider != null;
        }

        // The slab test: where the ray enters the box, and the face it enters through.
        static bool Enter(Bounds b, Vector3 o, Vector3 d, out float tEnter, out Vector3 normal)
        {
            float[] org = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            tEnter = float.NegativeInfinity; normal = Vector3.zero;
            float tExit = float.PositiveInfinity;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (dir[i] == 0f)
                {
                    if (org[i] < lo[i] || org[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - org[i]) / dir[i], t2 = (hi[i] - org[i]) / dir[i];
                float near = System.Math.Min(t1, t2), far = System.Math.Max(t1, t2);
                if (near > tEnter) { tEnter = near; axis = i; sign = dir[i] > 0f ? -1f : 1f; }
                if (far < tExit) tExit = far;
            }
            if (axis < 0 || tEnter > tExit || tEnter < 0f) return false;
            normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
            return true;
        }

        // ---- wheels ----

        /// <summary>Called by the frame loop before the triggers: a body with wheels (WheelCollider) rolls on flat ground. The
        /// wheels' motor torque, over a wheel radius of 0.5 and the body's mass, pushes it along its forward, its drag slows
        /// it, a steered wheel turns it over its wheelbase, and each wheel's rpm follows its speed. Nothing else moves a body.</summary>
        internal static void RollWheels()
        {
            const float radius = 0.5f;
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>();
                if (wheels.Length == 0 || body.isKinematic) continue;
                Transform t = body.transform;
                float dt = Time.deltaTime, speed = Vector3.Dot(body.velocity, t.forward);
                speed += wheels.Sum(w => w.motorTorque) / radius / body.mass * dt;
                speed -= speed * body.drag * dt;
                float wheelbase = Mathf.Max(1f, wheels.Max(w => w.transform.localPosition.z) - wheels.Min(w => w.transform.localPosition.z));
                float steer = wheels.Select(w => w.steerAngle).FirstOrDefault(a => a != 0f);
                t.Rotate(0f, speed * dt * Mathf.Sin(steer * Mathf.Deg2Rad) / wheelbase * Mathf.Rad2Deg, 0f);
                body.velocity = t.forward * speed;
                t.position += body.velocity * dt;
                foreach (WheelCollider w in wheels) w.rpm = speed / (2f * Mathf.PI * radius) * 60f;
            }
        }

        // ---- triggers ----

        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) x, (Collider, Collider) y) =>
                (ReferenceEquals(x.Item1, y.Item1) && ReferenceEquals(x.Item2, y.Item2)) || (ReferenceEquals(x.Item1, y.Item2) && ReferenceEquals(x.Item2, y.Item1));
            public int GetHashCode((Collider, Collider) p) => RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }

        // The pairs that overlapped last frame; rebuilt each frame, so destroyed colliders drop out.
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>(new PairComparer());

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;

        /// <summary>Called by the frame loop after FixedUpdate: a trigger pair whose bounds overlap now and did not
        /// the frame before gets OnTriggerEnter on both objects. As in Unity, one of the two needs a Rigidbody,
        /// and colliders of one body don't meet.</summary>
        internal static void CheckTriggers()
        {
            Collider[] live = Live();
            var bounds = live.ToDictionary(c => c, c => c.bounds);
            var bodies = live.ToDictionary(c => c, c => c.attached);
            var now = new HashSet<(Collider, Collider)>(new PairComparer());
            var entered = new List<(Collider trigger, Collider other)>();
            foreach (Collider trigger in live.Where(c => c.isTrigger))
                foreach (Collider other in live)
                {
                    if (ReferenceEquals(other, trigger) || now.Contains((trigger, other))) continue;
                    Rigidbody ra = bodies[trigger], rb = bodies[other];
                    if ((ra == null && rb == null) || (ra != null && ReferenceEquals(ra, rb))) continue;
                    if (!Overlap(bounds[trigger], bounds[other])) continue;
                    now.Add((trigger, other));
                    if (!overlapping.Contains((trigger, other))) entered.Add((trigger, other));
                }
            overlapping = now;
            foreach (var (trigger, other) in entered)
            {
                Send(trigger, other);
                Send(other, trigger);
            }
        }

        static void Send(Collider to, Collider other)
        {
            if (to == null || other == null || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.gameObject.GetComponents<MonoBehaviour>())
                if (mb != null) Engine.Call(mb, "OnTriggerEnter", other);
        }
    }
}
