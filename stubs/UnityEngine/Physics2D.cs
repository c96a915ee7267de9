// Stand-in for Unity's 2D physics (UnityEngine): bodies move by their velocity under gravity within
// their constraints; enabled boxes, never rotated, stop solid bodies; new contacts send
// OnCollisionEnter2D or OnTriggerEnter2D to both objects. Nothing tips over. Own plain code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = FreezePositionX | FreezePositionY,
        FreezeAll = FreezePosition | FreezeRotation,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of size times the object's scale, centred on the object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The box always sits on the object's position in this stub; Unity's BoxCollider2D can
        /// shift it by its offset.
        /// </summary>
        internal Vector2 Centre => transform.position;
        internal Vector2 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Touching = 0.001f;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            contacts.Clear();
        }

        static bool Live(BoxCollider2D box) => box.enabled && box.gameObject.activeInHierarchy;

        internal static void Step(float dt)
        {
            List<BoxCollider2D> boxes = new List<BoxCollider2D>(Engine.All<BoxCollider2D>());
            boxes.RemoveAll(b => !Live(b));
            foreach (Rigidbody2D body in Engine.All<Rigidbody2D>())
            {
                if (!body.gameObject.activeInHierarchy) continue;
                Vector2 v = body.velocity;
                bool freeX = (body.constraints & RigidbodyConstraints2D.FreezePositionX) == 0;
                bool freeY = (body.constraints & RigidbodyConstraints2D.FreezePositionY) == 0;
                // Every live body gets the full world gravity each step in this stub, whereas
                // Unity scales it by gravityScale and leaves kinematic and static bodies
                // unaffected.
                v = new Vector2(freeX ? v.x + gravity.x * dt : 0, freeY ? v.y + gravity.y * dt : 0);
                BoxCollider2D own = body.GetComponent<BoxCollider2D>();
                bool solid = own != null && Live(own) && !own.isTrigger;
                for (int axis = 0; axis < 2; axis++)
                {
                    float delta = (axis == 0 ? v.x : v.y) * dt;
                    if (delta == 0) continue;
                    if (solid && Sweep(own, boxes, axis, ref delta))
                        v = axis == 0 ? new Vector2(0, v.y) : new Vector2(v.x, 0);
                    body.transform.position += axis == 0 ? new Vector3(delta, 0, 0) : new Vector3(0, delta, 0);
                }
                body.velocity = v;
            }
            Contacts(boxes);
        }

        /// <summary>Shortens a move along one axis so the box stops against the first solid box in its way.</summary>
        static bool Sweep(BoxCollider2D mover, List<BoxCollider2D> boxes, int axis, ref float delta)
        {
            bool stopped = false;
            Vector2 c = mover.Centre, h = mover.Half;
            foreach (BoxCollider2D other in boxes)
            {
                if (other == mover || other.isTrigger || other.gameObject == mover.gameObject) continue;
                Vector2 oc = other.Centre, oh = other.Half;
                float across = axis == 0 ? h.y + oh.y - Math.Abs(c.y - oc.y) : h.x + oh.x - Math.Abs(c.x - oc.x);
                if (across <= Touching) continue;
                float gap = axis == 0 ? Math.Abs(oc.x - c.x) - h.x - oh.x : Math.Abs(oc.y - c.y) - h.y - oh.y;
                float toward = axis == 0 ? oc.x - c.x : oc.y - c.y;
                if (gap < -Touching || Math.Sign(toward) != Math.Sign(delta)) continue;
                if (Math.Abs(delta) > gap)
                {
                    delta = Math.Sign(delta) * Math.Max(gap, 0);
                    stopped = true;
                }
            }
            return stopped;
        }

        static void Contacts(List<BoxCollider2D> boxes)
        {
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    Vector2 ac = a.Centre, ah = a.Half, bc = b.Centre, bh = b.Half;
                    if (Math.Abs(ac.x - bc.x) > ah.x + bh.x + Touching || Math.Abs(ac.y - bc.y) > ah.y + bh.y + Touching) continue;
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    now.Add(pair);
                    if (contacts.Contains(pair)) continue;
                    // Only the enter messages are sent in this stub, unlike Unity, which also
                    // sends the Stay and Exit collision and trigger callbacks.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                        Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Engine.SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Engine.SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            contacts = now;
        }
    }
}
