// Stand-in for the Unity engine, not the engine: boxes for physics. Bodies fall and land on top of
// solid colliders that have no Rigidbody2D (there are no side walls and bodies pass through each
// other); trigger overlaps that begin in a step are reported to both sides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of the given size, centred on its object.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        internal bool Overlaps(Collider2D other, float margin)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 + margin
                && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2 + margin;
        }

        internal bool solid
        {
            get { return !isTrigger && GetComponent<Rigidbody2D>() == null; }
        }
    }

    public class Rigidbody2D : Component
    {
        const float Gravity = -9.81f;
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>Whether the body's collider touches a solid one.</summary>
        public bool IsTouchingLayers()
        {
            Collider2D box = GetComponent<Collider2D>();
            return Host.All<Collider2D>().Any(c => c.solid && box.Overlaps(c, 0.01f));
        }

        void Move(List<Collider2D> solids)
        {
            Collider2D box = GetComponent<Collider2D>();
            float dt = Time.fixedDeltaTime, half = box.size.y / 2;
            velocity.y += Gravity * gravityScale * dt;
            Vector3 p = transform.position;
            float bottomBefore = p.y - half;
            p = p + new Vector3(velocity.x * dt, velocity.y * dt, 0);
            foreach (Collider2D s in solids)
            {
                float top = s.transform.position.y + s.size.y / 2;
                bool across = Mathf.Abs(p.x - s.transform.position.x) < (box.size.x + s.size.x) / 2;
                if (across && velocity.y <= 0 && bottomBefore >= top - 0.001f && p.y - half < top)
                {
                    p.y = top + half;
                    velocity.y = 0;
                }
            }
            transform.position = p;
        }

        /// <summary>One fixed step: move the bodies, then report the trigger overlaps that began.</summary>
        internal static void Step()
        {
            List<Collider2D> colliders = Host.All<Collider2D>();
            List<Collider2D> solids = colliders.Where(c => c.solid).ToList();
            foreach (Rigidbody2D body in Host.All<Rigidbody2D>())
                body.Move(solids);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.Overlaps(pair.Item2, 0))
                    {
                        now.Add(pair);
                        if (!overlapping.Contains(pair))
                            entered.Add(pair);
                    }
                }
            overlapping = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Host.Message(a.gameObject, "OnTriggerEnter2D", b);
                Host.Message(b.gameObject, "OnTriggerEnter2D", a);
            }
        }
    }
}
