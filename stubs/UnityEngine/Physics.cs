// Stand-in for the 3D engine (UnityEngine): colliders are axis-aligned boxes; rigidbodies fall, are pushed and rest on colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 localCenter { get { return Vector3.zero; } }
        internal virtual Vector3 localSize { get { return Vector3.one; } }

        internal Vector3 min { get { return center - half; } }
        internal Vector3 max { get { return center + half; } }
        /// <summary>
        /// The box never turns with the object's rotation here, unlike Unity, where a box collider
        /// rotates with its transform.
        /// </summary>
        Vector3 center { get { return transform.position + Vector3.Scale(transform.lossyScale, localCenter); } }
        Vector3 half
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, localSize) / 2;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal bool live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 localCenter { get { return center; } }
        internal override Vector3 localSize { get { return size; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        internal Vector3 force;
        internal HashSet<Collider> contacts = new HashSet<Collider>();
        internal HashSet<Collider> triggers = new HashSet<Collider>();

        public void AddForce(Vector3 f) { force += f; }
        internal override void copied()
        {
            contacts = new HashSet<Collider>();
            triggers = new HashSet<Collider>();
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static IEnumerable<Collider> colliders()
        {
            return Engine.objects.ToList().SelectMany(go => go.GetComponents<Collider>()).Where(c => c.live);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = distance;
            foreach (Collider c in colliders())
            {
                float t;
                if (enter(origin, d, c.min, c.max, out t) && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test; a ray that starts inside a box does not hit it.
        static bool enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) { t = 0; return false; }
                    continue;
                }
                float a = (mins[i] - os[i]) / ds[i], b = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            t = near;
            return near <= far && near >= 0;
        }

        static float overlap(float amin, float amax, float bmin, float bmax) { return Math.Min(amax, bmax) - Math.Max(amin, bmin); }

        // The fixed step: forces and gravity move each rigidbody; it stops against solid colliders and enters triggers.
        internal static void step(float dt)
        {
            List<Collider> all = colliders().ToList();
            foreach (GameObject go in Engine.objects.ToList())
            {
                Rigidbody rb = go.rigidbody;
                Collider own = go.collider;
                if (rb == null || !go.activeInHierarchy) continue;
                if (!rb.isKinematic)
                {
                    // Force is added to velocity with no mass to divide by, and angular velocity
                    // only decays without ever turning the object, unlike Unity, which divides
                    // force by the body's mass and spins the body by its angular velocity.
                    rb.velocity += (rb.force + gravity) * dt;
                    rb.angularVelocity *= Math.Max(0, 1 - rb.angularDrag * dt);
                    go.transform.position += rb.velocity * dt;
                }
                rb.force = Vector3.zero;
                if (own == null || !own.live) continue;
                HashSet<Collider> touching = new HashSet<Collider>(), inside = new HashSet<Collider>();
                foreach (Collider c in all)
                {
                    if (c.gameObject == go || !c.live) continue;
                    Vector3 a0 = own.min, a1 = own.max, b0 = c.min, b1 = c.max;
                    float ox = overlap(a0.x, a1.x, b0.x, b1.x), oy = overlap(a0.y, a1.y, b0.y, b1.y), oz = overlap(a0.z, a1.z, b0.z, b1.z);
                    if (c.isTrigger || own.isTrigger)
                    {
                        if (ox > 0 && oy > 0 && oz > 0) inside.Add(c);
                        continue;
                    }
                    const float skin = 1e-3f;
                    if (ox < -skin || oy < -skin || oz < -skin) continue;
                    touching.Add(c);
                    if (rb.isKinematic) continue;
                    // Pushed out along the axis of least overlap (not moved when it rests flush on that face),
                    // its speed into the collider taken away.
                    Vector3 push;
                    float depth;
                    if (oy <= ox && oy <= oz) { push = new Vector3(0, (a0.y + a1.y) > (b0.y + b1.y) ? 1 : -1, 0); depth = oy; }
                    else if (ox <= oz) { push = new Vector3((a0.x + a1.x) > (b0.x + b1.x) ? 1 : -1, 0, 0); depth = ox; }
                    else { push = new Vector3(0, 0, (a0.z + a1.z) > (b0.z + b1.z) ? 1 : -1); depth = oz; }
                    go.transform.position += push * Math.Max(depth, 0);
                    if (push.x * rb.velocity.x < 0) rb.velocity.x = 0;
                    if (push.y * rb.velocity.y < 0) rb.velocity.y = 0;
                    if (push.z * rb.velocity.z < 0) rb.velocity.z = 0;
                }
                foreach (Collider c in touching)
                {
                    bool stay = rb.contacts.Contains(c);
                    Engine.send(go, stay ? "OnCollisionStay" : "OnCollisionEnter", new object[] { new Collision { collider = c } }, false);
                    if (!stay) Engine.send(c.gameObject, "OnCollisionEnter", new object[] { new Collision { collider = own } }, false);
                }
                // Exit goes only to the moving body, and the other collider never gets
                // OnCollisionStay or OnCollisionExit here, unlike Unity, which tells both sides.
                foreach (Collider c in rb.contacts.Where(c => !touching.Contains(c)).ToList())
                    Engine.send(go, "OnCollisionExit", new object[] { new Collision { collider = c } }, false);
                rb.contacts = touching;
                // No OnTriggerStay or OnTriggerExit is ever sent here, unlike Unity, which sends
                // both.
                foreach (Collider c in inside.Where(c => !rb.triggers.Contains(c)))
                {
                    Engine.send(go, "OnTriggerEnter", new object[] { c }, false);
                    Engine.send(c.gameObject, "OnTriggerEnter", new object[] { own }, false);
                }
                rb.triggers = inside;
            }
        }
    }
}
