// Stand-in for Unity's 2D physics, without a simulation: bodies stay where the code puts them.
// Queries (a zero-length Raycast is a point test, OverlapCircleAll) are answered from the circle
// colliders' world positions, radii and layers, and each physics step sends OnTriggerEnter2D/Exit2D
// and OnCollisionEnter2D/Exit2D when two colliders, one of them with a Rigidbody2D, start or stop
// overlapping, and the exit at once when one is switched off.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A collider knows only its centre, the transform's position, and a world radius, which is
    /// zero for any collider but a circle. Physics2D keeps every collider in one list and filters
    /// it by layer and activity for each query. Each Step compares the new overlap pairs, ordered
    /// by id, with the previous step's pairs and sends enter and exit messages through Engine.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.gameObject.GetComponent<Rigidbody2D>();
                    if (body)
                        return body;
                }
                return null;
            }
        }

        internal virtual float WorldRadius { get { return 0f; } }

        internal Vector2 Center { get { return transform.position; } }

        internal bool InWorld
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;

        internal override float WorldRadius
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }
    }

    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float gravityScale { get; set; } = 1f;
        public RigidbodyConstraints2D constraints { get; set; }

        public float rotation
        {
            get
            {
                Quaternion q = transform.rotation;
                return (float)(2.0 * Math.Atan2(q.z, q.w) * 180.0 / Math.PI);
            }
        }

        // Without a simulation a force only changes the velocity it would give in one step.
        public void AddForce(Vector2 force)
        {
            // Freezing either axis drops the whole force here, while Unity freezes each axis on
            // its own and still moves along the free one.
            if ((constraints & RigidbodyConstraints2D.FreezePosition) == 0)
                velocity = velocity + force * (Time.fixedDeltaTime / mass);
        }

        /// <summary>
        /// This sets the transform at once, while Unity applies MoveRotation during the next
        /// physics step.
        /// </summary>
        public void MoveRotation(float angle)
        {
            double half = angle * Math.PI / 360.0;
            transform.rotation = new Quaternion(0f, 0f, (float)Math.Sin(half), (float)Math.Cos(half));
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset()
        {
            contacts = new HashSet<(Collider2D, Collider2D)>();
        }

        // Every collider on an object, active or not; the queries take the ones in the world.
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();

        private static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D col in colliders)
            {
                if ((layerMask & (1 << col.gameObject.layer)) != 0 && col.enabled && col.gameObject.activeInHierarchy)
                    list.Add(col);
            }
            return list;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D col in Colliders(layerMask))
            {
                if (Vector2.Distance(point, col.Center) <= radius + col.WorldRadius)
                    found.Add(col);
            }
            return found.ToArray();
        }

        // A ray of zero direction (all the game casts) is a point test; the collider whose centre
        // is nearest the point wins.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D best = null;
            float bestDistance = float.MaxValue;
            foreach (Collider2D col in Colliders(layerMask))
            {
                float d = Vector2.Distance(origin, col.Center);
                if (d <= col.WorldRadius && d < bestDistance)
                {
                    best = col;
                    bestDistance = d;
                }
            }
            return new RaycastHit2D { collider = best };
        }

        internal static void Step()
        {
            List<Collider2D> all = Colliders(~0);
            int n = all.Count;
            Vector2[] centers = new Vector2[n];
            float[] radii = new float[n];
            Rigidbody2D[] bodies = new Rigidbody2D[n];
            for (int i = 0; i < n; i++)
            {
                centers[i] = all[i].Center;
                radii[i] = all[i].WorldRadius;
                bodies[i] = all[i].attachedRigidbody;
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < n; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    if ((!bodies[i] && !bodies[j]) || (bodies[i] && bodies[i] == bodies[j]))
                        continue;
                    float reach = radii[i] + radii[j];
                    float dx = centers[i].x - centers[j].x;
                    float dy = centers[i].y - centers[j].y;
                    if (dx * dx + dy * dy < reach * reach)
                        now.Add(Order(all[i], all[j]));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!contacts.Contains((a, b)))
                    Notify(a, b, "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in contacts)
            {
                if (!now.Contains((a, b)) && a && b)
                    Notify(a, b, "Exit");
            }
            contacts = now;
        }

        // A collider switched off, or on an object switched off, ends its contacts at once; back
        // on, it enters again on the next step.
        internal static void Leave(Collider2D col)
        {
            foreach ((Collider2D a, Collider2D b) in contacts.Where(c => c.Item1 == col || c.Item2 == col).ToList())
            {
                contacts.Remove((a, b));
                Notify(a, b, "Exit");
            }
        }

        private static (Collider2D, Collider2D) Order(Collider2D a, Collider2D b)
        {
            return a.id < b.id ? (a, b) : (b, a);
        }

        private static void Notify(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
                return;
            }
            Vector2 va = a.attachedRigidbody ? a.attachedRigidbody.velocity : Vector2.zero;
            Vector2 vb = b.attachedRigidbody ? b.attachedRigidbody.velocity : Vector2.zero;
            Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject, collider = b, relativeVelocity = vb - va });
            Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject, collider = a, relativeVelocity = va - vb });
        }
    }
}
