// Stand-in for UnityEngine's Physics, Collision and ContactPoint: a plain step (no solver) and OverlapSphere.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collision
    {
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject;
    }

    public struct ContactPoint
    {
        public Collider thisCollider, otherCollider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float MaxAngularVelocity = 7f, Eps = 1e-4f;

        class Pair
        {
            public Collider a, b;
            public Rigidbody ra, rb;
            public Collision ha, hb;
        }

        static Dictionary<(int, int), Pair> pairs = new Dictionary<(int, int), Pair>();

        static Physics() { Engine.OnReset += () => pairs.Clear(); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Engine.Active<Collider>().Where(c => c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0 && Gap(c, position) <= radius).ToArray();
        }

        static float Gap(Collider c, Vector3 p)
        {
            if (c is SphereCollider s) return Vector3.Distance(s.transform.TransformPoint(s.center), p) - s.worldRadius;
            // Boxes are measured by their axis-aligned world box, so a rotated box reaches further
            // than in Unity, which tests the collider's true shape.
            Bounds b = c.bounds;
            return Vector3.Distance(p, new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z)));
        }

        static bool Apart(Vector3 alo, Vector3 ahi, Vector3 blo, Vector3 bhi, float tol)
        {
            return alo.x > bhi.x - tol || blo.x > ahi.x - tol || alo.y > bhi.y - tol || blo.y > ahi.y - tol || alo.z > bhi.z - tol || blo.z > ahi.z - tol;
        }

        // The move that takes box a out of box b along the axis of least penetration.
        static Vector3 Push(Vector3 alo, Vector3 ahi, Vector3 blo, Vector3 bhi)
        {
            Vector3 push = Vector3.zero;
            float best = float.MaxValue;
            for (int k = 0; k < 3; k++)
            {
                float down = blo[k] - ahi[k], up = bhi[k] - alo[k], d = -down < up ? down : up;
                if (Mathf.Abs(d) < best)
                {
                    best = Mathf.Abs(d);
                    push = Vector3.zero;
                    push[k] = d;
                }
            }
            return push;
        }

        static int Depth(Joint j)
        {
            Joint up = j.connectedBody.GetComponent<Joint>();
            return up != null && up.connectedBody != null ? 1 + Depth(up) : 0;
        }

        static int Depth(Transform t) { return t.parent == null ? 0 : 1 + Depth(t.parent); }

        static Collision Hit(Collider me, Rigidbody mine, Collider other, Rigidbody theirs)
        {
            return new Collision
            {
                relativeVelocity = (mine != null ? mine.v : Vector3.zero) - (theirs != null ? theirs.v : Vector3.zero),
                gameObject = theirs != null ? theirs.gameObject : other.gameObject,
                contacts = new[] { new ContactPoint { thisCollider = me, otherCollider = other } }
            };
        }

        // To the collider's object and, if different, to its body's object.
        static void Send(Collider c, Rigidbody body, string msg, object arg)
        {
            if (c == null) return;
            c.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != c.gameObject) body.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
        }

        internal static void Simulate(float dt)
        {
            List<Joint> joints = Engine.Active<Joint>().Where(j => !j.broken && j.connectedBody != null && j.GetComponent<Rigidbody>() != null).ToList();
            foreach (Joint j in joints.Where(j => !j.held))
            {
                Transform b = j.transform, c = j.connectedBody.transform;
                j.localPos = Quaternion.Inverse(c.rotation) * (b.position - c.position);
                j.localRot = Quaternion.Inverse(c.rotation) * b.rotation;
                j.held = true;
            }

            // Integrate every awake dynamic body (a frozen rotation keeps its Euler angle); new world poses are set
            // parents first so children are not dragged.
            var moves = new List<(Rigidbody b, Vector3 p, Quaternion r)>();
            foreach (Rigidbody b in Engine.Active<Rigidbody>())
            {
                if (!b.isKinematic && !b.asleep)
                {
                    Vector3 v = b.v + b.accel * dt + b.dv + (b.useGravity ? gravity * dt : Vector3.zero), w = b.w + b.angAccel * dt + b.dw;
                    v *= Mathf.Clamp01(1f - b.drag * dt);
                    w *= Mathf.Clamp01(1f - b.angularDrag * dt);
                    if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
                    Quaternion rot = b.transform.rotation, to = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * rot;
                    Vector3 lw = Quaternion.Inverse(rot) * w, e0 = rot.eulerAngles, e = to.eulerAngles;
                    // Only FreezeRotationX and FreezeRotationZ take effect in this stub; Unity
                    // also honours FreezeRotationY and the position freezes.
                    if ((b.constraints & RigidbodyConstraints.FreezeRotationX) != 0) { lw.x = 0; e.x = e0.x; }
                    if ((b.constraints & RigidbodyConstraints.FreezeRotationZ) != 0) { lw.z = 0; e.z = e0.z; }
                    w = rot * lw;
                    b.v = v;
                    b.w = w;
                    moves.Add((b, b.transform.position + v * dt, b.constraints == 0 ? to : Quaternion.Euler(e)));
                }
                b.accel = b.dv = b.angAccel = b.dw = Vector3.zero;
            }
            foreach (var m in moves.OrderBy(m => Depth(m.b.transform)))
            {
                m.b.transform.position = m.p;
                m.b.transform.rotation = m.r;
            }

            // Overlapping pairs with an awake dynamic body on one side, each side's view taken before any push.
            List<Collider> cols = Engine.Active<Collider>().Where(c => c.enabled).ToList();
            int n = cols.Count;
            Rigidbody[] rbs = cols.Select(c => c.attachedRigidbody).ToArray();
            Bounds[] bds = cols.Select(c => c.bounds).ToArray();
            Vector3[] lo = bds.Select(b => b.min).ToArray(), hi = bds.Select(b => b.max).ToArray();
            bool[] moving = rbs.Select(r => r != null && !r.isKinematic && !r.asleep).ToArray();
            var now = new Dictionary<(int, int), Pair>();
            for (int i = 0; i < n; i++)
            {
                // Only an awake non-kinematic body starts a pair, and layers are not compared, so
                // a kinematic body entering a static trigger raises nothing here; Unity needs a
                // Rigidbody on one side only and obeys its layer collision matrix.
                for (int k = 0; k < n && moving[i]; k++)
                {
                    if ((moving[k] && k <= i) || Apart(lo[i], hi[i], lo[k], hi[k], -Eps)) continue;
                    Collider a = cols[i], b = cols[k];
                    Rigidbody ra = rbs[i], rb = rbs[k];
                    bool trigger = a.isTrigger || b.isTrigger, dynB = rb != null && !rb.isKinematic;
                    if (ReferenceEquals(ra, rb)) continue;
                    if (!trigger && dynB) rb.asleep = false;
                    var pair = new Pair { a = a, b = b, ra = ra, rb = rb };
                    if (!trigger)
                    {
                        pair.ha = Hit(a, ra, b, rb);
                        pair.hb = Hit(b, rb, a, ra);
                    }
                    now[a.GetInstanceID() < b.GetInstanceID() ? (a.GetInstanceID(), b.GetInstanceID()) : (b.GetInstanceID(), a.GetInstanceID())] = pair;
                }
            }
            // Other pairs (sleeping, kinematic or static sides) keep their state quietly while both are still there.
            var at = new Dictionary<Collider, int>();
            for (int i = 0; i < n; i++) at[cols[i]] = i;
            foreach (var kv in pairs)
            {
                if (!now.ContainsKey(kv.Key) && at.TryGetValue(kv.Value.a, out int x) && at.TryGetValue(kv.Value.b, out int y) && !moving[x] && !moving[y])
                {
                    now[kv.Key] = kv.Value;
                }
            }

            // Static (no body or kinematic) solid colliders push awake dynamic bodies out and stop them on that axis.
            for (int i = 0; i < n; i++)
            {
                // Two dynamic bodies are never pushed apart here and pass through each other,
                // whereas Unity's solver separates them.
                Rigidbody r = rbs[i];
                if (r == null || r.isKinematic || r.asleep || cols[i].isTrigger) continue;
                Bounds own = cols[i].bounds;
                Vector3 ol = own.min, oh = own.max;
                for (int k = 0; k < n; k++)
                {
                    if (Apart(ol, oh, lo[k], hi[k], Eps) || cols[k].isTrigger || (rbs[k] != null && !rbs[k].isKinematic)) continue;
                    Vector3 push = Push(ol, oh, lo[k], hi[k]);
                    r.transform.position += push;
                    ol += push;
                    oh += push;
                    Vector3 nrm = push.normalized;
                    float vn = Vector3.Dot(r.v, nrm);
                    // Only the inward speed along the push axis is removed, with no bounce or
                    // friction, both of which Unity applies.
                    if (vn < 0) r.v -= nrm * vn;
                }
            }

            // Joints: snap the body to its pose to the connected body; break when the force that took exceeds breakForce.
            foreach (Joint j in joints.OrderBy(j => Depth(j)))
            {
                Rigidbody b = j.GetComponent<Rigidbody>(), c = j.connectedBody;
                if (b.isKinematic || (b.asleep && c.asleep)) continue;
                Vector3 target = c.transform.position + c.transform.rotation * j.localPos;
                float force = b.mass * (target - b.transform.position).magnitude / (dt * dt);
                if (force > j.breakForce)
                {
                    // The joint is destroyed without the OnJointBreak message Unity sends to its
                    // object.
                    j.broken = true;
                    Object.Destroy(j);
                    continue;
                }
                b.transform.position = target;
                b.v = c.v + Vector3.Cross(c.w, target - c.transform.position);
                b.asleep = false;
                // Hinge and character joints hold only position here and leave rotation free on
                // every axis, and breakTorque is never checked; in Unity a hinge keeps one axis
                // and torque can break a joint.
                if (j is FixedJoint)
                {
                    b.transform.rotation = c.transform.rotation * j.localRot;
                    b.w = c.w;
                }
            }

            // Enter / Stay for current pairs (not for those kept quietly), Exit for pairs that ended or whose objects went away.
            var last = pairs;
            pairs = now;
            foreach (var kv in now)
            {
                Pair p = kv.Value;
                if (last.TryGetValue(kv.Key, out Pair was) && was == p) continue;
                string m = (p.ha == null ? "OnTrigger" : "OnCollision") + (was != null ? "Stay" : "Enter");
                Send(p.a, p.ra, m, p.ha ?? (object)p.b);
                Send(p.b, p.rb, m, p.hb ?? (object)p.a);
            }
            foreach (var kv in last.Where(kv => !now.ContainsKey(kv.Key)))
            {
                Pair p = kv.Value;
                string m = p.ha == null ? "OnTriggerExit" : "OnCollisionExit";
                Send(p.a, p.ra, m, p.ha ?? (object)p.b);
                Send(p.b, p.rb, m, p.hb ?? (object)p.a);
            }
        }
    }
}
