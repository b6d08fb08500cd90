// Part of the Unity engine stand-in: rigid bodies and joints, plain state; forces only change the velocity, nothing is simulated
// but the roll of a body on wheels (Physics.RollWheels).
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public float drag { get; set; }
        public Vector3 centerOfMass { get; set; }
        public float mass { get; set; } = 1f;

        // What a force does to a velocity in one physics step, for a body of mass 1.
        static Vector3 Change(Vector3 force, ForceMode mode) =>
            mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;

        public void AddForce(Vector3 force, ForceMode mode) { if (!isKinematic) velocity += Change(force, mode); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
        public void AddTorque(float x, float y, float z, ForceMode mode) { if (!isKinematic) angularVelocity += Change(new Vector3(x, y, z), mode); }
        public void Sleep() { velocity = Vector3.zero; angularVelocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
    }

    public class CharacterJoint : Joint { }
}
