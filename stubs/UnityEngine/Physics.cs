// Stand-in for the Unity engine (not the engine): box colliders, rigidbodies, raycasts and contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }

        /// <summary>The rigidbody of this object or of a parent, if any.</summary>
        internal Rigidbody Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.rigidbody != null) return t.rigidbody;
            return null;
        }

        /// <summary>Distance at which the ray enters the box; a ray that starts inside does not enter.</summary>
        internal bool Enter(Vector3 origin, Vector3 direction, out float distance)
        {
            Vector3 min, max;
            Bounds(out min, out max);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            bool inside = true;
            distance = 0;
            for (int i = 0; i < 3; i++)
            {
                if (!(origin[i] > min[i] && origin[i] < max[i])) inside = false;
                if (direction[i] == 0)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            distance = near;
            return !inside && near >= 0 && near <= far;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            // The box here stays aligned to the world axes whatever the transform's rotation,
            // unlike Unity, whose box turns with the object.
            Vector3 scale = transform.lossyScale, half = Vector3.Scale(scale, size) / 2;
            Vector3 middle = transform.position + Vector3.Scale(scale, center);
            for (int i = 0; i < 3; i++) half[i] = Math.Abs(half[i]);
            min = middle - half;
            max = middle + half;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        internal Collision(Collider other) { collider = other; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        const float Epsilon = 1e-3f;
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static Dictionary<Tuple<Collider, Collider>, bool> contacts = new Dictionary<Tuple<Collider, Collider>, bool>();

        /// <summary>The nearest enabled collider of an active object that the ray enters within its length.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            direction = direction.normalized;
            // Layers are not looked at here, so a collider on the Ignore Raycast layer is still
            // hit, unlike Unity, whose default mask leaves that layer out.
            foreach (Collider c in Colliders())
            {
                float d;
                if (c.Enter(origin, direction, out d) && d <= distance && (!found || d < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = origin + direction * d, distance = d, collider = c };
                }
            }
            return found;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance);
        }

        internal static List<Collider> Colliders()
        {
            return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        static bool Overlap(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax, float slack)
        {
            for (int i = 0; i < 3; i++)
                if (aMin[i] >= bMax[i] + slack || bMin[i] >= aMax[i] + slack) return false;
            return true;
        }

        internal static void Reset() { contacts.Clear(); }

        /// <summary>Moves the bodies, then sends the messages of the contacts that start, last and end.</summary>
        internal static void Step(float dt)
        {
            List<Collider> all = Colliders();
            foreach (Rigidbody rb in Host.objects.Where(g => g.activeInHierarchy).Select(g => g.rigidbody).Where(r => r != null && !r.isKinematic).ToList())
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                Move(rb, all.Where(c => !c.isTrigger && c.Body() != rb).ToList(), dt);
            }
            var now = new Dictionary<Tuple<Collider, Collider>, bool>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.Body(), rb = b.Body();
                    if ((ra == null && rb == null) || ra == rb) continue;
                    Vector3 aMin, aMax, bMin, bMax;
                    a.Bounds(out aMin, out aMax);
                    b.Bounds(out bMin, out bMax);
                    if (Overlap(aMin, aMax, bMin, bMax, Epsilon))
                        now[a.id < b.id ? Tuple.Create(a, b) : Tuple.Create(b, a)] = a.isTrigger || b.isTrigger;
                }
            foreach (var pair in now)
            {
                Collider a = pair.Key.Item1, b = pair.Key.Item2;
                // A solid contact gets only OnCollisionEnter here, unlike Unity, which also sends
                // OnCollisionStay while it lasts and OnCollisionExit when it ends.
                string message = contacts.ContainsKey(pair.Key) ? (pair.Value ? "OnTriggerStay" : null) : (pair.Value ? "OnTriggerEnter" : "OnCollisionEnter");
                if (message != null) Tell(a, b, message);
            }
            // A contact that ends because a collider was switched off or its object left the scene sends no exit.
            foreach (var pair in contacts)
            {
                Collider a = pair.Key.Item1, b = pair.Key.Item2;
                if (!now.ContainsKey(pair.Key) && all.Contains(a) && all.Contains(b) && (a.isTrigger || b.isTrigger))
                    Tell(a, b, "OnTriggerExit");
            }
            contacts = now;
        }

        static void Tell(Collider a, Collider b, string message)
        {
            bool collision = message == "OnCollisionEnter";
            Host.Send(a.gameObject, message, collision ? (object)new Collision(b) : b);
            Host.Send(b.gameObject, message, collision ? (object)new Collision(a) : a);
        }

        /// <summary>Moves one axis at a time; a solid body stops flush against a solid collider in its way.</summary>
        static void Move(Rigidbody rb, List<Collider> solids, float dt)
        {
            Collider own = rb.collider;
            Vector3 velocity = rb.velocity;
            for (int i = 0; i < 3; i++)
            {
                float delta = velocity[i] * dt;
                if (delta == 0) continue;
                bool blocked = false;
                if (own != null && own.enabled && !own.isTrigger)
                {
                    Vector3 min, max;
                    own.Bounds(out min, out max);
                    Vector3 movedMin = min, movedMax = max;
                    movedMin[i] += delta;
                    movedMax[i] += delta;
                    foreach (Collider c in solids)
                    {
                        Vector3 cMin, cMax;
                        c.Bounds(out cMin, out cMax);
                        if (Overlap(min, max, cMin, cMax, -Epsilon) || !Overlap(movedMin, movedMax, cMin, cMax, -Epsilon)) continue;
                        delta = delta > 0 ? Math.Min(delta, cMin[i] - max[i]) : Math.Max(delta, cMax[i] - min[i]);
                        blocked = true;
                    }
                }
                Vector3 p = rb.transform.position;
                p[i] += delta;
                rb.transform.position = p;
                if (blocked) velocity[i] = 0;
            }
            rb.velocity = velocity;
        }
    }
}
