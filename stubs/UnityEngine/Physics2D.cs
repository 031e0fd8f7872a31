// Stand-in for the Unity engine (UnityEngine): 2D physics — Collider2D, BoxCollider2D, Rigidbody2D, triggers each fixed step, Physics2D.LinecastAll.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        // Takes part in physics: enabled, on an active scene object.
        internal bool Live => enabled && !dying && gameObject.Live && gameObject.activeInHierarchy;
        internal virtual bool WorldBox(out Vector2 min, out Vector2 max) { min = max = default; return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override bool WorldBox(out Vector2 min, out Vector2 max)
        {
            transform.WorldBox(offset, size, out min, out max);
            return true;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics2D
    {
        // Boxes must overlap by more than this in both directions to touch, so that rounding
        // leaves a body standing on a top untouched.
        const float ContactOffset = 0.01f;

        // Overlapping pairs of the last fixed step, by instance ids.
        static HashSet<long> touching = new HashSet<long>();

        internal static void Clear() => touching.Clear();

        static List<(Collider2D collider, Vector2 min, Vector2 max)> Boxes()
        {
            var list = new List<(Collider2D, Vector2, Vector2)>();
            foreach (var c in Engine.components)
                if (c is Collider2D collider && collider.Live && collider.WorldBox(out var min, out var max))
                    list.Add((collider, min, max));
            return list;
        }

        // The colliders that the segment crosses, nearest first; point is where it enters each.
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end)
        {
            var d = end - start;
            var hits = new List<RaycastHit2D>();
            foreach (var (collider, min, max) in Boxes())
            {
                float t0 = 0, t1 = 1;
                if (Slab(start.x, d.x, min.x, max.x, ref t0, ref t1) && Slab(start.y, d.y, min.y, max.y, ref t0, ref t1))
                    hits.Add(new RaycastHit2D { collider = collider, point = start + d * t0, distance = d.magnitude * t0 });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static bool Slab(float s, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-9f) return s >= min && s <= max;
            float a = (min - s) / d, b = (max - s) / d;
            if (a > b) (a, b) = (b, a);
            t0 = Math.Max(t0, a);
            t1 = Math.Min(t1, b);
            return t0 <= t1;
        }

        // One fixed step: gravity and velocity, then triggers between boxes that overlap with positive area.
        internal static void Simulate(float dt)
        {
            foreach (var c in Engine.components.ToArray())
                if (c is Rigidbody2D body && !body.dying && body.gameObject.Live && body.gameObject.activeInHierarchy)
                {
                    body.velocity += Vector2.down * (9.81f * body.gravityScale * dt);
                    body.transform.position += (Vector3)(body.velocity * dt);
                }

            var boxes = Boxes().OrderBy(x => x.min.x).ThenBy(x => x.collider.id).ToList();
            var overlapping = new HashSet<long>();
            var events = new List<(Collider2D a, Collider2D b, bool enter)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x < boxes[i].max.x; j++)
                {
                    var (a, aMin, aMax) = boxes[i];
                    var (b, bMin, bMax) = boxes[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject)) continue;
                    if (Math.Min(aMax.x, bMax.x) - Math.Max(aMin.x, bMin.x) <= ContactOffset || Math.Min(aMax.y, bMax.y) - Math.Max(aMin.y, bMin.y) <= ContactOffset) continue;
                    long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
                    overlapping.Add(key);
                    events.Add((a, b, !touching.Contains(key)));
                }
            touching = overlapping;
            foreach (var (a, b, enter) in events)
            {
                Notify(a, b, enter);
                Notify(b, a, enter);
            }
        }

        // Like Unity, trigger messages reach every awake behaviour of the object, enabled or not.
        static void Notify(Collider2D self, Collider2D other, bool enter)
        {
            if (!self.Live || !other.Live) return;
            foreach (var c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour b && b.awoken && !b.dying)
                    Engine.Send(b, enter ? "OnTriggerEnter2D" : "OnTriggerStay2D", other);
        }
    }
}
