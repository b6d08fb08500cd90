// Part of the Unity engine stand-in: colliders, each seen as an axis-aligned box in world space.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The collider's size in its own space, before the transform's scale.</summary>
        internal virtual Vector3 LocalSize => Vector3.zero;
        internal virtual Vector3 LocalCenter => Vector3.zero;

        /// <summary>World-space bounds: the center through the transform, the size scaled by lossyScale (rotation is ignored).</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, size = LocalSize;
                return new Bounds(transform.TransformPoint(LocalCenter),
                    new Vector3(Mathf.Abs(s.x) * size.x, Mathf.Abs(s.y) * size.y, Mathf.Abs(s.z) * size.z));
            }
        }

        internal Rigidbody attached => GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => Vector3.one * (2f * radius);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(2f * radius, Mathf.Max(height, 2f * radius), 2f * radius);
    }

    public struct WheelHit
    {
        public float sidewaysSlip { get; set; }
    }

    /// <summary>A wheel: no size of its own, never on the ground; it rolls its body (Physics.RollWheels), which sets its rpm.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
        public float steerAngle { get; set; }
        public float rpm { get; set; }
        public bool GetGroundHit(out WheelHit hit) { hit = default; return false; }
    }
}
