// Stand-in for Unity's 2D physics: bodies moved by velocity and gravity, box colliders, and the
// trigger and collision messages of overlapping pairs, with no collision response; not a port of
// Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        Vector2 force;

        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1;
        public bool isKinematic { get; set; }
        public bool simulated { get; set; } = true;
        public float mass { get; set; } = 1;

        public void AddForce(Vector2 f) => AddForce(f, ForceMode2D.Force);

        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }

        internal void Move(float dt)
        {
            if (!isKinematic) velocity += (Physics2D.gravity * gravityScale + force / mass) * dt;
            force = Vector2.zero;
            transform.position += (Vector3)(velocity * dt);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract (Vector2 min, Vector2 max) Bounds();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        /// <summary>
        /// The box is axis-aligned here and ignores the transform's rotation, whereas Unity's
        /// BoxCollider2D turns with its object.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Bounds()
        {
            Vector3 scale = transform.lossyScale;
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            Vector2 half = new Vector2(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y)) / 2;
            return (center - half, center + half);
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    /// <summary>A spring joint; nothing here moves it.</summary>
    public class SpringJoint2D : Behaviour
    {
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D, bool)> touching = new HashSet<(Collider2D, Collider2D, bool)>();

        /// <summary>Moves the bodies, then sends Enter or Stay to both sides of each overlapping pair.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.simulated) body.Move(dt);
            var colliders = Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled)
                .Select(c => (collider: c, body: c.attachedRigidbody)).Where(c => c.body == null || c.body.simulated).ToList();
            var now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, bodyA) = colliders[i];
                    var (b, bodyB) = colliders[j];
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB || !Overlap(a, b)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    var pair = (a, b, trigger);
                    now.Add(pair);
                    string phase = touching.Contains(pair) ? "Stay2D" : "Enter2D";
                    if (trigger)
                    {
                        Engine.SendToObject(a.gameObject, "OnTrigger" + phase, b);
                        Engine.SendToObject(b.gameObject, "OnTrigger" + phase, a);
                    }
                    else
                    {
                        Engine.SendToObject(a.gameObject, "OnCollision" + phase, new Collision2D { collider = b });
                        Engine.SendToObject(b.gameObject, "OnCollision" + phase, new Collision2D { collider = a });
                    }
                }
            // Pairs missing from now are simply dropped, so no Exit message is sent. Unity sends
            // OnTriggerExit2D or OnCollisionExit2D when contact ends.
            touching = now;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            var (minA, maxA) = a.Bounds();
            var (minB, maxB) = b.Bounds();
            return minA.x < maxB.x && minB.x < maxA.x && minA.y < maxB.y && minB.y < maxA.y;
        }
    }
}
