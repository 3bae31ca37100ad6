// Stand-in for the Unity engine's 2D physics, plain: bodies move by velocity, forces, impulses and
// gravity each fixed step; every overlapping pair of colliders (one of them on a body) gets the
// trigger or collision messages on both sides, with no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public class Rigidbody2D : Component
    {
        Vector2 _force;
        float _torque;

        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }

        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (isKinematic) return;
            if (mode == ForceMode2D.Impulse) velocity += force / mass;
            else _force += force;
        }

        public void AddTorque(float torque)
        {
            if (!isKinematic) _torque += torque;
        }

        /// <summary>An object that goes inactive takes its body out of the simulation, which drops
        /// its motion: it comes back at rest.</summary>
        internal void LeaveSimulation()
        {
            velocity = Vector2.zero;
            angularVelocity = 0;
            _force = Vector2.zero;
            _torque = 0;
        }

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity += (Physics2D.gravity * gravityScale + _force / mass) * dt;
                // Divides torque by mass, while Unity divides it by the body's rotational inertia.
                angularVelocity += _torque / mass * dt * Mathf.Rad2Deg;
            }
            _force = Vector2.zero;
            _torque = 0;
            transform.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        /// <summary>Half the size of the box that bounds the collider.</summary>
        internal virtual Vector2 Extents { get { return Vector2.zero; } }

        internal virtual bool Overlaps(Collider2D other)
        {
            // Compares bounding boxes, so a box tested against a circle (box first in the list)
            // can touch across the circle's corners; Unity tests the true shapes.
            Vector2 d = Center - other.Center, e = Extents + other.Extents;
            return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y;
        }

        internal bool OverlapsArea(Vector2 min, Vector2 max)
        {
            Vector2 c = Center, e = Extents;
            return c.x + e.x >= min.x && c.x - e.x <= max.x && c.y + e.y >= min.y && c.y - e.y <= max.y;
        }

        /// <summary>
        /// A point inside a circle's bounding square but outside the circle counts here, unlike
        /// Unity.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { return OverlapsArea(point, point); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Stays axis-aligned and ignores the transform's rotation, while Unity turns a
                // BoxCollider2D and its offset with the object.
                return new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 Extents { get { return new Vector2(WorldRadius, WorldRadius); } }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D circle)
                return (Center - other.Center).magnitude <= WorldRadius + circle.WorldRadius;
            Vector2 min = other.Center - other.Extents, max = other.Center + other.Extents, c = Center;
            var closest = new Vector2(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y));
            return (c - closest).magnitude <= WorldRadius;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        /// <summary>The other collider in the contact.</summary>
        public Collider2D collider { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static void Clear() { _contacts.Clear(); }

        static List<Collider2D> LiveColliders()
        {
            return EngineLoop.SceneObjects().Where(go => go.Live).SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.enabled).ToList();
        }

        public static int OverlapAreaNonAlloc(Vector2 pointA, Vector2 pointB, Collider2D[] results)
        {
            var min = new Vector2(Mathf.Min(pointA.x, pointB.x), Mathf.Min(pointA.y, pointB.y));
            var max = new Vector2(Mathf.Max(pointA.x, pointB.x), Mathf.Max(pointA.y, pointB.y));
            int n = 0;
            foreach (Collider2D c in LiveColliders())
            {
                if (n == results.Length) break;
                if (c.OverlapsArea(min, max)) results[n++] = c;
            }
            return n;
        }

        /// <summary>The collider under a world point nearest the camera, for the mouse messages.</summary>
        internal static Collider2D ColliderAt(Vector2 point)
        {
            return LiveColliders().Where(c => c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();
        }

        /// <summary>One fixed step: moves the bodies, then sends the contact messages.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in EngineLoop.SceneObjects().Where(go => go.Live).SelectMany(go => go.components.OfType<Rigidbody2D>()).ToArray())
                if (body.gameObject.Live) body.Step(dt);

            List<Collider2D> colliders = LiveColliders();
            var bodies = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ba = bodies[a], bb = bodies[b];
                    // isKinematic is never checked, so collision messages also pass between
                    // kinematic bodies or a kinematic body and a bodiless collider, which Unity
                    // sends only with useFullKinematicContacts.
                    if (ba == null && bb == null || ba == bb) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach (var pair in now)
                Send(pair, _contacts.Contains(pair) ? "Stay2D" : "Enter2D");
            foreach (var pair in _contacts.Where(p => !now.Contains(p)).ToArray())
                if (pair.Item1 && pair.Item2) Send(pair, "Exit2D");
            _contacts = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Message(pair.a, pair.b, trigger, phase);
            Message(pair.b, pair.a, trigger, phase);
        }

        static void Message(Collider2D to, Collider2D other, bool trigger, string phase)
        {
            if (!to || !other || !to.gameObject.Live) return;
            to.gameObject.SendMessage(trigger ? "OnTrigger" + phase : "OnCollision" + phase,
                trigger ? (object)other : new Collision2D(other), SendMessageOptions.DontRequireReceiver);
        }
    }
}
