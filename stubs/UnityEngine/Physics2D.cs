// Stand-in for the Unity engine (not Unity's code): 2D bodies moved by velocity and gravity, and
// axis-aligned collider overlaps that send the enter/exit messages. No joints, no contact response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public Vector2 position => transform.position;

        /// <summary>A force over one step, on a mass of 1; the point is not used.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position) => velocity += force * Time.fixedDeltaTime;
    }

    public class Rigidbody : Component { }

    public class HingeJoint2D : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        [NonSerialized] internal Vector2 lastMin, lastMax;
        [NonSerialized] internal int lastStep = -1;

        internal virtual IEnumerable<Vector2> Points() => Enumerable.Empty<Vector2>();

        internal Rigidbody2D Body()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                var rb = t.GetComponent<Rigidbody2D>();
                if (rb) return rb;
            }
            return null;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override IEnumerable<Vector2> Points()
        {
            Vector3 c = transform.TransformPoint(offset), s = transform.lossyScale;
            Vector2 half = new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)) / 2;
            return new[] { (Vector2)c - half, (Vector2)c + half };
        }
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, 0), new Vector2(0.5f, 0) };
        /// <summary>
        /// The edge counts as the box around its points, so a slanted edge fills its whole bounding
        /// rectangle, unlike Unity, where only the line itself touches.
        /// </summary>
        internal override IEnumerable<Vector2> Points() => points.Select(p => (Vector2)transform.TransformPoint(p));
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int step;

        /// <summary>
        /// Moves the bodies, then finds the collider pairs that began or stopped overlapping. A moving
        /// body's collider covers the box swept since the last step, so no fast arrow passes through.
        /// </summary>
        internal static void Step(float dt)
        {
            step++;
            var live = Engine.objects.Where(o => o.inScene && !o.destroyed && o.activeInHierarchy).ToList();
            foreach (Rigidbody2D rb in live.SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.isKinematic) continue;
                rb.velocity += gravity * rb.gravityScale * dt;
                if (rb.velocity != Vector2.zero) rb.transform.position += (Vector3)(rb.velocity * dt);
            }
            var colliders = new List<(Collider2D c, Vector2 min, Vector2 max, bool body)>();
            foreach (Collider2D c in live.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled))
            {
                var pts = c.Points().ToList();
                Vector2 min = new Vector2(pts.Min(p => p.x), pts.Min(p => p.y)), max = new Vector2(pts.Max(p => p.x), pts.Max(p => p.y));
                Rigidbody2D rb = c.Body();
                Vector2 sweptMin = min, sweptMax = max;
                if (rb && !rb.isKinematic && rb.velocity != Vector2.zero && c.lastStep == step - 1)
                {
                    sweptMin = new Vector2(Math.Min(min.x, c.lastMin.x), Math.Min(min.y, c.lastMin.y));
                    sweptMax = new Vector2(Math.Max(max.x, c.lastMax.x), Math.Max(max.y, c.lastMax.y));
                }
                c.lastMin = min; c.lastMax = max; c.lastStep = step;
                colliders.Add((c, sweptMin, sweptMax, rb));
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i];
                    var b = colliders[j];
                    // Two colliders that share one body still pair up here, unlike Unity, which
                    // never reports contacts between colliders on the same Rigidbody2D.
                    if ((a.body || b.body) && a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y)
                        now.Add((a.c, b.c));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
            {
                touching.Add(pair);
                Send(pair.Item1, pair.Item2, "Enter");
            }
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove(pair);
                Send(pair.Item1, pair.Item2, "Exit");
            }
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self || !other || !self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
                if (trigger) Engine.SendAll(self.gameObject, "OnTrigger" + phase + "2D", other);
                else Engine.SendAll(self.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = other });
            }
        }
    }
}
