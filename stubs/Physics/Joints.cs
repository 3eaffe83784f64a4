// Stand-in for UnityEngine's Joint, FixedJoint, HingeJoint and CharacterJoint: Physics holds the body at its pose to connectedBody.
namespace UnityEngine
{
    [RequireComponent(typeof(Rigidbody))]
    public class Joint : Component
    {
        public float breakForce = Mathf.Infinity, breakTorque = Mathf.Infinity;
        internal bool held, broken;
        internal Vector3 localPos;
        internal Quaternion localRot;
        Rigidbody connected;

        public Rigidbody connectedBody { get { return connected; } set { connected = value; held = false; } }
    }

    public class FixedJoint : Joint { }

    public class HingeJoint : Joint { }

    public class CharacterJoint : Joint { }
}
