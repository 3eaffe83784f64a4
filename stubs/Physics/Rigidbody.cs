// Stand-in for UnityEngine's Rigidbody, ForceMode and RigidbodyConstraints: a body that Physics.Simulate moves.
namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [System.Flags]
    public enum RigidbodyConstraints { FreezeRotationX = 16, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        internal Vector3 v, w, accel, dv, angAccel, dw;
        internal bool asleep;
        bool kinematic;

        public Vector3 velocity { get { return v; } set { v = value; asleep = false; } }
        public Vector3 angularVelocity { get { return w; } set { w = value; asleep = false; } }
        public bool isKinematic { get { return kinematic; } set { kinematic = value; asleep = false; } }
        public Vector3 position { get { return transform.position; } }
        public Quaternion rotation { get { return transform.rotation; } }

        public void Sleep()
        {
            asleep = true;
            v = w = accel = dv = angAccel = dw = Vector3.zero;
        }

        public bool IsSleeping() { return asleep; }
        /// <summary>
        /// Sets the transform at once, where Unity applies the move in the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) { transform.position = p; }
        public void MoveRotation(Quaternion q) { transform.rotation = q; }
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) { Add(f, mode, ref accel, ref dv); }
        /// <summary>
        /// Both relative methods need a mode here; Unity defaults it to ForceMode.Force.
        /// </summary>
        public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
        public void AddRelativeTorque(Vector3 t, ForceMode mode) { Add(transform.TransformDirection(t), mode, ref angAccel, ref dw); }

        // Pushes away from the centre, falling off linearly to nothing at the radius.
        public void AddExplosionForce(float force, Vector3 centre, float radius)
        {
            Vector3 d = position - centre;
            if (d.magnitude < radius) AddForce(d.normalized * force * (1f - d.magnitude / radius));
        }

        // Force and Impulse divide by mass (torque too: unit inertia per mass); Force and Acceleration act over the step.
        void Add(Vector3 f, ForceMode mode, ref Vector3 perSecond, ref Vector3 now)
        {
            asleep = false;
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) f /= mass;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) perSecond += f;
            else now += f;
        }
    }
}
