// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform — hierarchy, sibling order, local and world placement in 2D.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 pos, scale = Vector3.one, euler;

        public Vector3 localPosition { get => pos; set => pos = value; }
        public Vector3 localScale { get => scale; set => scale = value; }
        // Read back in 0..360, as Unity does.
        public Vector3 localEulerAngles { get => euler; set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }

        static float Wrap(float a)
        {
            a %= 360;
            if (a < 0) a += 360;
            return a >= 360 ? 0 : a;
        }

        public Transform parent { get => parentT; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null) return null;
            return t;
        }

        /// <summary>
        /// A root always reports 0 here, while Unity gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => parentT == null ? 0 : parentT.children.IndexOf(this);

        public void SetSiblingIndex(int index)
        {
            // On a root this does nothing, whereas Unity reorders it among the scene's root
            // objects.
            if (parentT == null) return;
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; t != null; t = t.parentT)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' cannot become a child of itself or of its descendants.");
                    return;
                }
            var worldPos = position;
            float worldRot = WorldRotation();
            var worldScale = LossyScale();
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                var parentScale = p == null ? Vector2.one : p.LossyScale();
                localEulerAngles = new Vector3(euler.x, euler.y, worldRot - (p == null ? 0 : p.WorldRotation()));
                localScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), scale.z);
            }
            Engine.Refresh(go);
        }

        static float Div(float a, float b) => b == 0 ? a : a / b;

        // World placement: each level scales (negative mirrors), rotates about z, then translates.
        struct Affine
        {
            public float a, b, c, d, x, y;
            public static readonly Affine Identity = new Affine { a = 1, d = 1 };

            public static Affine operator *(Affine p, Affine l) => new Affine
            {
                a = p.a * l.a + p.b * l.c, b = p.a * l.b + p.b * l.d,
                c = p.c * l.a + p.d * l.c, d = p.c * l.b + p.d * l.d,
                x = p.a * l.x + p.b * l.y + p.x, y = p.c * l.x + p.d * l.y + p.y,
            };

            public Vector2 Apply(Vector2 v) => new Vector2(a * v.x + b * v.y + x, c * v.x + d * v.y + y);

            public Vector2 Invert(Vector2 w)
            {
                float det = a * d - b * c, px = w.x - x, py = w.y - y;
                return Math.Abs(det) < 1e-12f ? new Vector2(px, py) : new Vector2((d * px - b * py) / det, (a * py - c * px) / det);
            }
        }

        Affine Local()
        {
            float r = euler.z * Mathf.Deg2Rad, cos = MathF.Cos(r), sin = MathF.Sin(r);
            return new Affine { a = cos * scale.x, b = -sin * scale.y, c = sin * scale.x, d = cos * scale.y, x = pos.x, y = pos.y };
        }

        Affine World() => parentT == null ? Local() : parentT.World() * Local();
        Affine ParentWorld() => parentT == null ? Affine.Identity : parentT.World();
        /// <summary>
        /// World z is just the sum of the local z values, with no parent scale applied, whereas
        /// Unity scales a child's z by its parents' z scale, as it does x and y.
        /// </summary>
        float WorldZ() => pos.z + (parentT == null ? 0 : parentT.WorldZ());
        float WorldRotation() => euler.z + (parentT == null ? 0 : parentT.WorldRotation());

        Vector2 LossyScale()
        {
            var s = parentT == null ? Vector2.one : parentT.LossyScale();
            return new Vector2(s.x * scale.x, s.y * scale.y);
        }

        public Vector3 position
        {
            get
            {
                var p = ParentWorld().Apply(pos);
                return new Vector3(p.x, p.y, WorldZ());
            }
            set
            {
                var p = ParentWorld().Invert(value);
                pos = new Vector3(p.x, p.y, value.z - (parentT == null ? 0 : parentT.WorldZ()));
            }
        }

        // The axis-aligned world box around a local rectangle (center ± size/2).
        internal void WorldBox(Vector2 center, Vector2 size, out Vector2 min, out Vector2 max)
        {
            var m = World();
            min = new Vector2(float.MaxValue, float.MaxValue);
            max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                var p = m.Apply(new Vector2(center.x + (i % 2 == 0 ? -0.5f : 0.5f) * size.x, center.y + (i < 2 ? -0.5f : 0.5f) * size.y));
                min = new Vector2(Math.Min(min.x, p.x), Math.Min(min.y, p.y));
                max = new Vector2(Math.Max(max.x, p.x), Math.Max(max.y, p.y));
            }
        }
    }

    public sealed class RectTransform : Transform
    {
        /// <summary>
        /// Only stored: nothing here ties sizeDelta to anchors, pivot or a computed rect, as
        /// Unity's RectTransform does.
        /// </summary>
        public Vector2 sizeDelta { get; set; }
    }
}
