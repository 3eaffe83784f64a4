// Stand-in for UnityEngine's Collider, BoxCollider and SphereCollider: shapes that Physics overlaps by their world boxes.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 x = transform.TransformVector(new Vector3(size.x, 0, 0)), y = transform.TransformVector(new Vector3(0, size.y, 0)),
                    z = transform.TransformVector(new Vector3(0, 0, size.z));
                return new Bounds(transform.TransformPoint(center), new Vector3(
                    Mathf.Abs(x.x) + Mathf.Abs(y.x) + Mathf.Abs(z.x), Mathf.Abs(x.y) + Mathf.Abs(y.y) + Mathf.Abs(z.y), Mathf.Abs(x.z) + Mathf.Abs(y.z) + Mathf.Abs(z.z)));
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal float worldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }

        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * 2f * worldRadius); } }
    }
}
