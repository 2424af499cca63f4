// Stand-in for Unity's 2D physics: bodies under gravity and forces, box and circle colliders,
// trigger messages and circle queries. Joints and effectors only hold their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    [Flags] public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1f;
        public float mass = 1f;
        public Vector2 velocity;
        internal Vector2 force;

        public void AddForce(Vector2 f) => force += f;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody2D>(); if (rb != null) return rb; } return null; }
        }
        internal Vector2 Center => (Vector2)transform.position + offset;
        public abstract bool OverlapPoint(Vector2 p);
        internal abstract bool Overlaps(Collider2D other);
        internal abstract bool OverlapsCircle(Vector2 c, float r);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        public override bool OverlapPoint(Vector2 p) => (p - Center).magnitude <= radius;
        internal override bool OverlapsCircle(Vector2 c, float r) => (c - Center).magnitude <= radius + r;
        internal override bool Overlaps(Collider2D other) => other.OverlapsCircle(Center, radius);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public override bool OverlapPoint(Vector2 p) => Math.Abs(p.x - Center.x) <= size.x / 2 && Math.Abs(p.y - Center.y) <= size.y / 2;
        internal override bool OverlapsCircle(Vector2 c, float r)
        {
            float dx = Math.Max(Math.Abs(c.x - Center.x) - size.x / 2, 0), dy = Math.Max(Math.Abs(c.y - Center.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= r * r;
        }
        internal override bool Overlaps(Collider2D other) => other is BoxCollider2D b
            ? Math.Abs(b.Center.x - Center.x) <= (b.size.x + size.x) / 2 && Math.Abs(b.Center.y - Center.y) <= (b.size.y + size.y) / 2
            : other.Overlaps(this);
    }

    public class PointEffector2D : Behaviour { public float forceMagnitude; }
    public class AreaEffector2D : Behaviour { public float forceMagnitude; }

    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public bool autoConfigureConnectedAnchor = true;
    }

    public static class Physics2D
    {
        public const int UILayer = 5;
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // Objects on the UI layer are screen space: taps reach them, the game world does not.
        internal static List<Collider2D> Colliders(bool withUI) =>
            Engine.objects.Where(o => o.activeInHierarchy && (withUI || o.layer != UILayer))
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Colliders(false).Where(c => c.OverlapsCircle(point, radius)).ToArray();

        internal static void Step(float dt, HashSet<(Collider2D, Collider2D)> touching)
        {
            foreach (var rb in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                    if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) rb.velocity.x = 0;
                    if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) rb.velocity.y = 0;
                    rb.transform.position += (Vector3)(rb.velocity * dt);
                }
                rb.force = new Vector2(0, 0);
            }
            // A trigger message goes to both sides when a body's collider starts to overlap another.
            var all = Colliders(false);
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in all)
            {
                var body = a.attachedRigidbody;
                if (body == null) continue;
                foreach (var b in all)
                {
                    if (a == b || b.attachedRigidbody == body || !a.Overlaps(b)) continue;
                    var pair = b.attachedRigidbody != null && b.GetHashCode() < a.GetHashCode() ? (b, a) : (a, b);
                    if (!now.Add(pair) || touching.Contains(pair)) continue;
                    Engine.Send(pair.Item1.gameObject, "OnTriggerEnter2D", pair.Item2);
                    if (pair.Item2.gameObject.activeInHierarchy && !pair.Item2.destroyed) Engine.Send(pair.Item2.gameObject, "OnTriggerEnter2D", pair.Item1);
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
