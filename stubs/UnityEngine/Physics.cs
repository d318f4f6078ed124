// A stand-in for the Unity engine: plain 2D physics of axis-aligned boxes, with no rotation or
// bounce and friction on the ground only, written from what src/ and the example call (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyType2D bodyType;
        public RigidbodyConstraints2D constraints;

        // Mass 1: a force acts for one step, an impulse at once.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;

        public void AddRelativeForce(Vector2 force) => AddForce(GetRelativeVector(force));
        public Vector2 GetRelativeVector(Vector2 relativeVector) => transform.rotation * relativeVector;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        // A collider switched off loses its contacts, so switched on again it enters anew.
        public override bool enabled
        {
            get => base.enabled;
            set
            {
                // Contacts are dropped with no exit message, unlike Unity, which by default sends
                // the exit callbacks when a collider is switched off.
                if (!value)
                    Physics2D.Forget(this);
                base.enabled = value;
            }
        }

        internal virtual Vector2 Size => Vector2.zero;
        internal Rigidbody2D Body => GetComponentInParent<Rigidbody2D>();

        // The box around the object's world position, the shape's size times the world scale.
        internal (Vector2 Min, Vector2 Max) Box
        {
            get
            {
                Vector3 s = transform.LossyScale, p = transform.position;
                var half = new Vector2(Math.Abs(Size.x * s.x) / 2, Math.Abs(Size.y * s.y) / 2);
                return ((Vector2)p - half, (Vector2)p + half);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// The capsule is handled as its bounding box, unlike Unity's rounded shape.
        /// </summary>
        internal override Vector2 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The circle is handled as the square around it, so its corners touch things that Unity's
        /// round circle would miss.
        /// </summary>
        internal override Vector2 Size => new Vector2(radius * 2, radius * 2);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public static class Physics2D
    {
        const float Eps = 1e-3f;
        internal static Vector2 gravity = new Vector2(0, -9.81f);

        static HashSet<(Collider2D, Collider2D)> Ignored = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> Touching = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> Colliding = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore)
            {
                Ignored.Add((collider1, collider2));
                Ignored.Add((collider2, collider1));
            }
            else
            {
                Ignored.Remove((collider1, collider2));
                Ignored.Remove((collider2, collider1));
            }
        }

        // The nearest collider on the mask's layers that the segment crosses.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            Collider2D nearest = null;
            float best = float.MaxValue;
            foreach (Collider2D c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Box;
                float enter = 0, exit = 1;
                for (int axis = 0; axis < 2; axis++)
                {
                    float from = axis == 0 ? start.x : start.y, d = (axis == 0 ? end.x : end.y) - from;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (d == 0)
                    {
                        if (from < lo || from > hi)
                            exit = -1;
                        continue;
                    }
                    float t1 = (lo - from) / d, t2 = (hi - from) / d;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < best)
                {
                    best = enter;
                    nearest = c;
                }
            }
            return new RaycastHit2D { collider = nearest };
        }

        // A collider on the mask's layers that touches the circle.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Box;
                float dx = point.x - Mathf.Clamp(point.x, min.x, max.x), dy = point.y - Mathf.Clamp(point.y, min.y, max.y);
                if (dx * dx + dy * dy <= radius * radius)
                    return c;
            }
            return null;
        }

        internal static void Clear()
        {
            Ignored.Clear();
            Touching.Clear();
            Colliding.Clear();
        }

        internal static void Forget(Collider2D c)
        {
            Touching.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c));
            Colliding.RemoveWhere(p => ReferenceEquals(p.Item1, c) || ReferenceEquals(p.Item2, c));
        }

        static List<Collider2D> Live() => GameObject.Running.SelectMany(g => g.Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Overlap((Vector2 Min, Vector2 Max) a, (Vector2 Min, Vector2 Max) b, float margin = 0) =>
            a.Min.x < b.Max.x - margin && b.Min.x < a.Max.x - margin && a.Min.y < b.Max.y - margin && b.Min.y < a.Max.y - margin;

        // One step: bodies move, then trigger pairs are found and told.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Live();
            var bodyOf = colliders.ToDictionary(c => c, c => c.Body);
            var bodies = GameObject.Running.SelectMany(g => g.Components.OfType<Rigidbody2D>()).ToList();

            foreach (Rigidbody2D rb in bodies.Where(b => b.bodyType == RigidbodyType2D.Kinematic))
                rb.transform.position += (Vector3)(rb.velocity * dt);

            // Colliders of dynamic bodies are left out of the solids, so two dynamic bodies pass
            // through each other, unlike in Unity.
            var solids = colliders.Where(c => !c.isTrigger && (bodyOf[c] == null || bodyOf[c].bodyType != RigidbodyType2D.Dynamic))
                .Select(c => (Collider: c, Box: c.Box)).ToList();
            var colliding = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D rb in bodies.Where(b => b.bodyType == RigidbodyType2D.Dynamic))
            {
                rb.velocity += gravity * (rb.gravityScale * dt);
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                    rb.velocity.x = 0;
                if ((rb.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                    rb.velocity.y = 0;
                var own = colliders.Where(c => !c.isTrigger && bodyOf[c] == rb).ToList();
                Move(rb, own, solids, 0, rb.velocity.x * dt, colliding);
                // Resting on the top of a solid, it loses speed across to friction 0.4.
                float fall = rb.velocity.y * dt;
                if (Move(rb, own, solids, 1, fall, colliding) && fall < 0)
                    rb.velocity.x = Math.Sign(rb.velocity.x) * Math.Max(0, Math.Abs(rb.velocity.x) - 0.4f * Math.Abs(gravity.y) * rb.gravityScale * dt);
            }
            var previous = Colliding;
            Colliding = colliding;
            // A new contact is told to the moving body and to the solid's object.
            foreach (var (a, b) in colliding.Where(p => !previous.Contains(p)).ToArray())
            {
                // Only the enter message is sent: no OnCollisionStay2D or OnCollisionExit2D
                // follows, unlike Unity.
                bodyOf[a].gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = bodyOf[a].gameObject });
            }

            var boxes = colliders.ToDictionary(c => c, c => c.Box);
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && (bodyOf[a] != null || bodyOf[b] != null) && bodyOf[a] != bodyOf[b]
                        && !Ignored.Contains((a, b)) && Overlap(boxes[a], boxes[b]))
                        touching.Add((a, b));
                }
            var before = Touching;
            Touching = touching;
            foreach (var (a, b) in touching.ToArray())
                Tell(a, b, before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var (a, b) in before.Where(p => !touching.Contains(p) && p.Item1 && p.Item2))
                Tell(a, b, "OnTriggerExit2D");
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }

        // Moves the body along one axis, stopping its colliders at the first solid in the way; true when one did.
        static bool Move(Rigidbody2D rb, List<Collider2D> own, List<(Collider2D Collider, (Vector2 Min, Vector2 Max) Box)> solids, int axis, float delta, HashSet<(Collider2D, Collider2D)> colliding)
        {
            if (delta == 0)
                return false;
            var gaps = new List<(Collider2D, Collider2D, float)>();
            foreach (Collider2D c in own)
            {
                var box = c.Box;
                foreach (var (s, sBox) in solids)
                {
                    if (Ignored.Contains((c, s)) || !Overlap(Across(box, axis), Across(sBox, axis), Eps))
                        continue;
                    // A collider whose centre is still short of the solid is also pushed back out of it.
                    float lo = Pick(box.Min, axis), hi = Pick(box.Max, axis), sLo = Pick(sBox.Min, axis), sHi = Pick(sBox.Max, axis);
                    if (delta > 0 && (lo + hi) / 2 <= sLo)
                        gaps.Add((c, s, sLo - hi));
                    else if (delta < 0 && (lo + hi) / 2 >= sHi)
                        gaps.Add((c, s, lo - sHi));
                }
            }
            float allowed = Math.Abs(delta);
            var hits = gaps.Where(g => g.Item3 < allowed).ToList();
            if (hits.Count > 0)
            {
                allowed = hits.Min(g => g.Item3);
                foreach (var (c, s, gap) in hits.Where(g => g.Item3 <= allowed + Eps))
                    colliding.Add((c, s));
                if (axis == 0)
                    rb.velocity.x = 0;
                else
                    rb.velocity.y = 0;
            }
            float step = Math.Sign(delta) * allowed;
            rb.transform.position += axis == 0 ? new Vector3(step, 0) : new Vector3(0, step);
            return hits.Count > 0;
        }

        static float Pick(Vector2 v, int axis) => axis == 0 ? v.x : v.y;

        // The box stretched without end along the axis, to test overlap across it only.
        static (Vector2, Vector2) Across((Vector2 Min, Vector2 Max) b, int axis) => axis == 0
            ? (new Vector2(-1e9f, b.Min.y), new Vector2(1e9f, b.Max.y))
            : (new Vector2(b.Min.x, -1e9f), new Vector2(b.Max.x, 1e9f));
    }
}
