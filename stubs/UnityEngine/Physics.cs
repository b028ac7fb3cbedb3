// Stand-in for the Unity engine, not the engine's code: box-only physics. Bodies fall, move by
// their velocity and rest on top of solid boxes; touching boxes get trigger and collision messages;
// rays find the nearest box. No real solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force, VelocityChange
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        /// <summary>
        /// There is no mass: Force mode acts as on a body of mass 1, where Unity divides by the
        /// body's mass.
        /// </summary>
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
        {
            var f = new Vector3(x, y, z);
            velocity += mode == ForceMode.VelocityChange ? f : f * Time.fixedDeltaTime;
        }

        /// <summary>
        /// Moves at once here; Unity moves a kinematic body there during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 p)
        {
            transform.position = p;
        }

        public void MoveRotation(Quaternion q)
        {
            transform.rotation = q;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }
    }

    // Centred on its object; rotation is ignored.
    public class BoxCollider : Collider
    {
        /// <summary>
        /// The size is used as it is; Unity also scales the box by its object's scale and shifts it
        /// by a centre offset.
        /// </summary>
        public Vector3 size = Vector3.one;

        internal Vector3 Min { get { return transform.position - size / 2; } }
        internal Vector3 Max { get { return transform.position + size / 2; } }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// A single vertical value here, where Unity's Physics.gravity is a Vector3.
        /// </summary>
        public static float gravity = -9.81f;
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        private const float Skin = 1e-3f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Boxes())
            {
                Vector3 min = box.Min, max = box.Max;
                if (Inside(origin.x, min.x, max.x) && Inside(origin.y, min.y, max.y) && Inside(origin.z, min.z, max.z)) continue;
                float near = 0, far = maxDistance;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, d.z, min.z, max.z, ref near, ref far) && near < hit.distance)
                {
                    hit = new RaycastHit { collider = box, distance = near };
                }
            }
            return hit.collider != null;
        }

        internal static void Step(float dt)
        {
            List<BoxCollider> boxes = Boxes();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
            {
                if (rb.useGravity) rb.velocity.y += gravity * dt;
                Vector3 p = rb.position;
                p.x += rb.velocity.x * dt;
                p.z += rb.velocity.z * dt;
                float y = p.y + rb.velocity.y * dt;
                BoxCollider own = rb.GetComponent<BoxCollider>();
                if (own != null && own.enabled && !own.isTrigger && rb.velocity.y <= 0)
                {
                    // Lands on the highest solid top between its centre and its new bottom.
                    float half = own.size.y / 2, best = float.MinValue;
                    foreach (BoxCollider b in boxes.Where(b => !b.isTrigger && b.attachedRigidbody != rb))
                    {
                        Vector3 min = b.Min, max = b.Max;
                        bool over = Math.Abs(p.x - b.transform.position.x) < (own.size.x + b.size.x) / 2 - Skin
                            && Math.Abs(p.z - b.transform.position.z) < (own.size.z + b.size.z) / 2 - Skin;
                        if (over && max.y <= p.y + Skin && max.y >= y - half - Skin) best = Math.Max(best, max.y);
                    }
                    if (best > float.MinValue)
                    {
                        y = best + half;
                        rb.velocity.y = 0;
                    }
                }
                p.y = y;
                rb.position = p;
            }
            // No script runs while bodies move, so the same boxes take part in the contacts.
            Contacts(boxes);
        }

        private static void Contacts(List<BoxCollider> boxes)
        {
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider a in boxes.Where(b => b.attachedRigidbody != null))
            {
                foreach (BoxCollider b in boxes)
                {
                    if (a == b || a.attachedRigidbody == b.attachedRigidbody || !Touch(a, b)) continue;
                    now.Add(a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a));
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
                }
            }
            // Only exits of trigger pairs are sent; there is no OnCollisionExit and no Stay
            // message, both of which Unity also sends.
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerExit", b);
                    Engine.Send(b.gameObject, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        private static List<BoxCollider> Boxes()
        {
            return Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled).ToList();
        }

        private static bool Touch(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) / 2;
            return Math.Abs(d.x) <= s.x + Skin && Math.Abs(d.y) <= s.y + Skin && Math.Abs(d.z) <= s.z + Skin;
        }

        private static bool Inside(float v, float min, float max)
        {
            return v > min && v < max;
        }

        private static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-7f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
