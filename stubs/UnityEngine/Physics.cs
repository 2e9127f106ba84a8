// Stand-in for Unity's 2D physics (UnityEngine): axis-aligned boxes and circles, gravity, push-out, collision and
// trigger messages, hinges that hold their body, and the point raycast.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum RigidbodyInterpolation2D { Interpolate = 1 }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public bool freezeRotation;
        public RigidbodyInterpolation2D interpolation;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        /// <summary>
        /// There is no mass here: the velocity changes at once by force times frame time, as if the
        /// mass were 1. Unity divides by the mass.
        /// </summary>
        public void AddForce(Vector2 force) { if (bodyType == RigidbodyType2D.Dynamic) velocity += force * Engine.frameTime; }
        public void AddTorque(float torque) { if (bodyType == RigidbodyType2D.Dynamic) angularVelocity += torque * Engine.frameTime * Mathf.Rad2Deg; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 halfSize => Vector2.zero;
        internal Vector2 center => transform.TransformPoint(offset);
        public Bounds bounds { get { Vector2 h = halfSize; return new Bounds(center, new Vector3(h.x * 2, h.y * 2, 0)); } }
        internal virtual bool contains(Vector2 p) => halfSize.x > 0 && halfSize.y > 0 && bounds.Contains(p);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>Half the box that holds the turned box: a box turned by 90 degrees lies across.</summary>
        internal override Vector2 halfSize
        {
            // A 2 by 1 box turned 90 degrees gives half sizes (0.5, 1). At 45 degrees it gives
            // about 1.06 each way, larger than the turned box that Unity collides.
            get
            {
                Vector3 s = transform.lossyScale;
                float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2, a = transform.eulerAngles.z * Mathf.Deg2Rad;
                float c = Math.Abs(Mathf.Cos(a)), n = Math.Abs(Mathf.Sin(a));
                return new Vector2(c * hx + n * hy, n * hx + c * hy);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float worldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal override Vector2 halfSize => new Vector2(worldRadius, worldRadius);
        internal override bool contains(Vector2 p) => Vector2.Distance(p, center) < worldRadius;
    }

    public class Joint2D : Behaviour
    {
    }
    /// <summary>
    /// Any enabled joint here freezes its body and zeroes a dynamic body's velocity. Unity's hinge
    /// lets the body swing about an anchor.
    /// </summary>
    public class HingeJoint2D : Joint2D
    {
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Vector2 relativeVelocity { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static List<Collider2D> colliders() =>
            Engine.sceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>A zero direction hits the collider that holds the point, the nearest to the camera first.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => Raycast(origin, direction, float.PositiveInfinity);
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 dir = direction.normalized;
            float reach = dir == Vector2.zero ? 0 : Math.Min(distance, 1000f);
            // The ray is marched in 0.05-unit steps up to 1000 units, so a collider thinner than a
            // step can be missed. Unity's cast is exact.
            for (float d = 0; d <= reach; d += 0.05f)
            {
                Vector2 p = origin + dir * d;
                Collider2D hit = colliders().Where(c => c.contains(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
                if (hit != null) return new RaycastHit2D { collider = hit };
                if (reach == 0) break;
            }
            return new RaycastHit2D();
        }

        internal static void reset() => touching.Clear();

        private static bool overlap(Collider2D a, Collider2D b, out Vector2 push)
        {
            Vector2 ca = a.center, cb = b.center, ha = a.halfSize, hb = b.halfSize;
            push = Vector2.zero;
            if (a is CircleCollider2D ra && b is CircleCollider2D rb)
            {
                if (Vector2.Distance(ca, cb) >= ra.worldRadius + rb.worldRadius) return false;
            }
            else if (a is CircleCollider2D || b is CircleCollider2D)
            {
                CircleCollider2D circle = (a as CircleCollider2D) ?? (CircleCollider2D)b;
                Collider2D box = circle == a ? b : a;
                Vector2 cc = circle.center, bc = box.center, bh = box.halfSize;
                Vector2 nearest = new Vector2(Mathf.Clamp(cc.x, bc.x - bh.x, bc.x + bh.x), Mathf.Clamp(cc.y, bc.y - bh.y, bc.y + bh.y));
                if (Vector2.Distance(nearest, cc) >= circle.worldRadius) return false;
            }
            // Circles only decide whether the shapes touch. The push then comes from the bounding
            // boxes, along x or y only, as if the circle were square.
            float dx = ha.x + hb.x - Math.Abs(ca.x - cb.x), dy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
            if (dx <= 0 || dy <= 0) return false;
            // The push that moves a out of b, along the shallower axis.
            push = dx < dy ? new Vector2(ca.x < cb.x ? -dx : dx, 0) : new Vector2(0, ca.y < cb.y ? -dy : dy);
            return true;
        }

        internal static void step(float dt)
        {
            List<Rigidbody2D> bodies = Engine.sceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList();
            foreach (Rigidbody2D body in bodies)
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                bool held = isHeld(body);
                if (body.bodyType == RigidbodyType2D.Dynamic)
                {
                    if (held) body.velocity = Vector2.zero;
                    else body.velocity += gravity * body.gravityScale * dt;
                }
                if (!held) body.transform.position += (Vector3)(body.velocity * dt);
                if (!body.freezeRotation && body.angularVelocity != 0) body.transform.Rotate(0, 0, body.angularVelocity * dt);
            }

            List<Collider2D> all = colliders();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ba = a.attachedRigidbody, bb = b.attachedRigidbody;
                    if (ba == null && bb == null || ba != null && ba == bb) continue;
                    if (a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)) continue;
                    if (!overlap(a, b, out Vector2 push)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    Vector2 relative = (ba != null ? ba.velocity : Vector2.zero) - (bb != null ? bb.velocity : Vector2.zero);
                    if (!trigger)
                    {
                        bool aMoves = ba != null && ba.bodyType == RigidbodyType2D.Dynamic && !isHeld(ba);
                        bool bMoves = bb != null && bb.bodyType == RigidbodyType2D.Dynamic && !isHeld(bb);
                        if (aMoves) pushOut(ba, bMoves ? push * 0.5f : push);
                        if (bMoves) pushOut(bb, aMoves ? -push * 0.5f : -push);
                    }
                    (Collider2D, Collider2D) key = (a, b);
                    now.Add(key);
                    // Collisions get only Enter and Exit messages here. Unity also sends
                    // OnCollisionStay2D on each step a contact lasts.
                    bool entered = !touching.Contains(key);
                    if (trigger)
                        messages.Add(() => { triggerMessage(a, b, entered ? "OnTriggerEnter2D" : "OnTriggerStay2D"); });
                    else if (entered)
                        messages.Add(() => collisionMessage(a, b, relative, "OnCollisionEnter2D"));
                }
            foreach ((Collider2D a, Collider2D b) in touching.Where(k => !now.Contains(k)).ToList())
            {
                if (a.destroyed || b.destroyed) continue;
                if (a.isTrigger || b.isTrigger) messages.Add(() => triggerMessage(a, b, "OnTriggerExit2D"));
                else messages.Add(() => collisionMessage(a, b, Vector2.zero, "OnCollisionExit2D"));
            }
            touching.Clear();
            touching.UnionWith(now);
            foreach (Action m in messages) m();
        }

        /// <summary>An enabled joint holds its body where it is.</summary>
        private static bool isHeld(Rigidbody2D body) => body.GetComponents<Joint2D>().Any(j => j.enabled);

        private static void pushOut(Rigidbody2D body, Vector2 push)
        {
            body.transform.position += (Vector3)push;
            if (push.x != 0 && Math.Sign(body.velocity.x) != Math.Sign(push.x)) body.velocity = new Vector2(0, body.velocity.y);
            if (push.y != 0 && Math.Sign(body.velocity.y) != Math.Sign(push.y)) body.velocity = new Vector2(body.velocity.x, 0);
        }

        private static void deliver(Collider2D self, string message, object arg)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets)
                foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                    if (mb.isActiveAndEnabled && !mb.destroyed) Engine.call(mb, message, arg);
        }

        private static void triggerMessage(Collider2D a, Collider2D b, string message)
        {
            deliver(a, message, b);
            deliver(b, message, a);
        }

        private static void collisionMessage(Collider2D a, Collider2D b, Vector2 relative, string message)
        {
            deliver(a, message, new Collision2D { collider = b, relativeVelocity = -relative });
            deliver(b, message, new Collision2D { collider = a, relativeVelocity = relative });
        }
    }
}
